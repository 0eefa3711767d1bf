/*
 * Result of a redeem call: an integer status and a messages string. ICollectStarService uses it as
 * its item type.
 */
using Newtonsoft.Json;

namespace DranoLia.Models.MemberDashboard
{
    public partial class RedeemItem
    {
        [JsonProperty("status")]
        public int Status { get; set; }

        [JsonProperty("messages")]
        public string Messages { get; set; }
    }
}
