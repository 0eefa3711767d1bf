/*
 * Maps a status-and-message response whose Datum entries each pair a star count with an array of
 * Opportunitygift entries. Each gift decodes its Base64 icon into an ImageSource on demand.
 */
using System;
using System.IO;
using Xamarin.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace DranoLia.Models.OpportunityList
{
    public partial class OpportunityItem
    {
        [JsonProperty("status")]
        public long Status { get; set; }

        [JsonProperty("messages")]
        public string Messages { get; set; }

        [JsonProperty("data")]
        public Datum[] Data { get; set; }
    }

    public partial class Datum
    {
        [JsonProperty("you_have_stars")]
        public long YouHaveStars { get; set; }

        /// <summary>
        /// The JSON keys opportunitygit, git and star_for_git are bound exactly as written. The C#
        /// property names can change freely, but these attribute strings must stay the same.
        /// </summary>
        [JsonProperty("opportunitygit")]
        public Opportunitygift[] Opportunitygift { get; set; }
    }

    public partial class Opportunitygift
    {
        private Xamarin.Forms.ImageSource image;

        [JsonProperty("opportunityid")]
        public long OpportunityId { get; set; }

        [JsonProperty("redeemtype")]
        public bool RedeemType { get; set; }

        [JsonProperty("git")]
        public string Gift { get; set; }

        [JsonProperty("validdate")]
        public long ValidDate { get; set; }

        [JsonProperty("icon")]
        public string IconString { get; set; }

        /// <summary>
        /// Decodes IconString into a new ImageSource on every read. When IconString is null, the
        /// getter falls back to whatever was last assigned through the setter, or null if nothing
        /// was.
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

        [JsonProperty("star_for_git")]
        public long StarForGift { get; set; }
    }
}
