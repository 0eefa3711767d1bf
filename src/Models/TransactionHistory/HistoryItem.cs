/*
 * Transaction history reply: status, messages and an array of THistory rows. Each row holds a
 * type, description, station name, star count and date.
 */
using Newtonsoft.Json;

namespace DranoLia.Models.TransactionHistory
{
    public partial class HistoryItem
    {
        [JsonProperty("status")]
        public int Status { get; set; }

        [JsonProperty("messages")]
        public string Messages { get; set; }

        [JsonProperty("data")]
        public THistory[] Data { get; set; }
    }

    public partial class THistory
    {
        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("stationname")]
        public string StationName { get; set; }

        [JsonProperty("star")]
        public int Star { get; set; }

        /// <summary>
        /// Kept as a string, so no date parsing or time zone conversion is applied and the text
        /// stays exactly as sent.
        /// </summary>
        [JsonProperty("date")]
        public string Date { get; set; }
    }
}
