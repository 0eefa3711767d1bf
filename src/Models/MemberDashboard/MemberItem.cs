/*
 * Member dashboard reply: status, messages, remark and an array of Member records. Each record
 * holds a card number, name, issue and expiry dates, a visibility flag, a total reward star count
 * and a photo string. The two partial declarations merge into one class. The second adds FromJson,
 * which uses the Notification namespace's Converter.Settings rather than the Converter defined
 * beside the Nearby models.
 */
using System;
using Newtonsoft.Json;

namespace DranoLia.Models.MemberDashboard
{
    public partial class MemberItem
    {
        [JsonProperty("status")]
        public int Status { get; set; }

        [JsonProperty("messages")]
        public string Messages { get; set; }

        [JsonProperty("remark")]
        public string remark { get; set; }

        [JsonProperty("data")]
        public Member[] Data { get; set; }
    }

    public partial class Member
    {
        [JsonProperty("membercardno")]
        public string MemberCardNo { get; set; }

        [JsonProperty("membername")]
        public string MemberName { get; set; }

        /// <summary>
        /// A plain DateTime; how a JSON value maps to it depends on the settings that FromJson
        /// passes.
        /// </summary>
        [JsonProperty("memberissuedate")]
        public DateTime MemberIssueDate { get; set; }

        [JsonProperty("expirydate")]
        public DateTime ExpiryDate { get; set; }

        [JsonProperty("validvisibility")]
        public bool ValidVisibility { get; set; }

        /// <summary>
        /// A long, so star totals beyond the int range still parse.
        /// </summary>
        [JsonProperty("totalrewardstars")]
        public long TotalRewardStars { get; set; }

        [JsonProperty("photo")]
        public string Photo { get; set; }
    }

    public partial class MemberItem
    {
        public static MemberItem FromJson(string json) => JsonConvert.DeserializeObject<MemberItem>(json, DranoLia.Models.Notification.Converter.Settings);
    }
}
