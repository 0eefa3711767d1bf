/*
 * Maps a redemption history response: a status and a message plus History rows. Each row holds
 * gift text, a station name, a star count, a date kept as raw text and an icon decoded from Base64
 * on demand.
 */
using System;
using System.IO;
using Xamarin.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace DranoLia.Models.RedeemHistory
{
    public partial class RedeemHistoryItem
    {
        [JsonProperty("status")]
        public long Status { get; set; }

        [JsonProperty("messages")]
        public string Messages { get; set; }

        [JsonProperty("data")]
        public History[] Data { get; set; }
    }

    public partial class History
    {
        private Xamarin.Forms.ImageSource image;

        [JsonProperty("Icon")]
        public string IconString { get; set; }

        /// <summary>
        /// Decoded afresh on every read. With a null IconString, the getter returns the last value
        /// set through the setter, or null if nothing was set.
        /// </summary>
        public Xamarin.Forms.ImageSource Image
        {
            get
            {
                if (IconString == null)
                    return image;
                byte[] Base64Stream = Convert.FromBase64String(IconString);
                image = Xamarin.Forms.ImageSource.FromStream(() => new System.IO.MemoryStream(Base64Stream));
                return image;
            }

            set => image = value;
        }

        [JsonProperty("Git")]
        public string Gift { get; set; }

        [JsonProperty("stationname")]
        public string StationName { get; set; }

        [JsonProperty("redeem_star")]
        public int Star { get; set; }

        [JsonProperty("date")]
        public string Date { get; set; }
    }
}
