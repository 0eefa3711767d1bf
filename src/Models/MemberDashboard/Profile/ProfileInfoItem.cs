/*
 * Profile reply: status, messages and an array of Info entries. Each entry holds a name, address,
 * division and township ids, NRC, date of birth, photo, phone and mail. The second partial
 * declaration adds FromJson, which uses the Notification namespace's Converter.Settings.
 * IProfileService returns this type from both its fetch and update calls.
 */
using System;
using Newtonsoft.Json;

namespace DranoLia.Models.MemberDashboard.Profile
{
    public partial class ProfileInfoItem
    {
        [JsonProperty("status")]
        public int Status { get; set; }

        [JsonProperty("messages")]
        public string Messages { get; set; }

        [JsonProperty("data")]
        public Info[] Data { get; set; }
    }

    public partial class Info
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("address")]
        public string Address { get; set; }

        /// <summary>
        /// Integer ids; a missing key leaves 0, which cannot be told apart from an explicit 0.
        /// </summary>
        [JsonProperty("divisionid")]
        public int DivisionId { get; set; }

        [JsonProperty("townshipid")]
        public int TownshipId { get; set; }

        [JsonProperty("nrc")]
        public string Nrc { get; set; }

        /// <summary>
        /// Non-nullable, so a JSON null throws during deserialization, while a missing key leaves
        /// DateTime.MinValue.
        /// </summary>
        [JsonProperty("date_of_birth")]
        public DateTime DateOfBrith { get; set; }

        [JsonProperty("photo")]
        public string Photo { get; set; }

        [JsonProperty("phone")]
        public string Phone { get; set; }

        [JsonProperty("mail")]
        public string Mail { get; set; }
    }

    public partial class ProfileInfoItem
    {
        public static ProfileInfoItem FromJson(string json) => JsonConvert.DeserializeObject<ProfileInfoItem>(json, DranoLia.Models.Notification.Converter.Settings);
    }
}
