/*
 * Maps the notification list and notification detail responses and turns their fields into display
 * values. NotificationItem and NotiDetailItem each wrap a numeric status, a message and a data
 * array. Detail decodes a Base64 image into an ImageSource, and Noti derives three colors from its
 * read flag. FromJson and ToJson both use Converter.Settings, so reading and writing follow the
 * same date rules.
 */
using System;
using System.IO;
using Xamarin.Essentials;
using Xamarin.Forms;
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace DranoLia.Models.Notification
{
    public partial class NotiDetailItem
    {
        [JsonProperty("status")]
        public long Status { get; set; }

        [JsonProperty("messages")]
        public string Messages { get; set; }

        [JsonProperty("data")]
        public Detail[] Data { get; set; }
    }
    public partial class Detail
    {
        private Xamarin.Forms.ImageSource image;

        [JsonProperty("Title")]
        public string Title { get; set; }

        [JsonProperty("Content")]
        public string Content { get; set; }

        [JsonProperty("Date")]
        public string Date { get; set; }

        [JsonProperty("Image")]
        public string ImageString { get; set; }

        /// <summary>
        /// Decodes ImageString on every read and returns a new ImageSource. A null ImageString
        /// yields null even after a value was assigned through the setter, and text that is not
        /// valid Base64 makes FromBase64String throw a FormatException.
        /// </summary>
        public Xamarin.Forms.ImageSource ImageSrc
        {
            get
            {
                if (ImageString == null)
                    return null;
                byte[] Base64Stream = System.Convert.FromBase64String(ImageString);
                // The factory opens a fresh MemoryStream over the decoded bytes each time the
                // image is loaded, so the source can be read more than once.
                image = Xamarin.Forms.ImageSource.FromStream(() => new System.IO.MemoryStream(Base64Stream));
                return image;
            }

            set => image = value;
        }
    }

    public partial class NotificationItem
    {
        [JsonProperty("status")]
        public long Status { get; set; }

        [JsonProperty("messages")]
        public string Messages { get; set; }

        [JsonProperty("data")]
        public Noti[] Data { get; set; }

        [JsonProperty("membercount")]
        public int MemberCount { get; set; }

        public static NotificationItem FromJson(string json) => JsonConvert.DeserializeObject<NotificationItem>(json, DranoLia.Models.Notification.Converter.Settings);
    }

    public partial class Noti
    {
        [JsonProperty("NotiID")]
        public int NotiId { get; set; }

        [JsonProperty("Title")]
        public string Title { get; set; }

        [JsonProperty("Content")]
        public string Content { get; set; }

        [JsonProperty("Date")]
        public string Date { get; set; }

        [JsonProperty("Readnoti")]
        public bool Readnoti { get; set; }

        /// <summary>
        /// Read notifications get one fixed background color and unread ones get another. Because
        /// the else-if covers the only remaining case of the bool, the default Color is never
        /// returned.
        /// </summary>
        public Xamarin.Forms.Color NotiColor { get { Xamarin.Forms.Color color = new Xamarin.Forms.Color(); if (Readnoti) { color = (Xamarin.Forms.Color)Xamarin.Essentials.ColorConverters.FromHex("#FEFEFE"); } else if (!Readnoti) { color = (Xamarin.Forms.Color)Xamarin.Essentials.ColorConverters.FromHex("#dfdfdf"); } return color; } }
        /// <summary>
        /// The box is Transparent once the notification has been read and a fixed solid color while
        /// it is unread.
        /// </summary>
        public Xamarin.Forms.Color NotiBoxColor { get { Xamarin.Forms.Color color = new Xamarin.Forms.Color(); if (Readnoti) { color = Xamarin.Forms.Color.Transparent; } else if (!Readnoti) { color = (Xamarin.Forms.Color)Xamarin.Essentials.ColorConverters.FromHex("#AF0001"); } return color; } }
        public Xamarin.Forms.Color NotiTextColor { get { Xamarin.Forms.Color color = new Xamarin.Forms.Color(); if (Readnoti) { color = (Xamarin.Forms.Color)Xamarin.Essentials.ColorConverters.FromHex("#373737"); } else if (!Readnoti) { color = (Xamarin.Forms.Color)Xamarin.Essentials.ColorConverters.FromHex("#000000"); } return color; } }

    }

    public static class Serialize
    {
        public static string ToJson(this NotificationItem self) => JsonConvert.SerializeObject(self, DranoLia.Models.Notification.Converter.Settings);
    }

    internal static class Converter
    {
        /// <summary>
        /// Ignore means keys such as $type, $id and $ref get no special metadata handling.
        /// DateParseHandling.None keeps date-like strings as strings in the reader, so only
        /// date-typed properties are converted. AssumeUniversal makes the ISO converter treat a
        /// time without an offset as UTC.
        /// </summary>
        public static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            MetadataPropertyHandling = MetadataPropertyHandling.Ignore,
            DateParseHandling = DateParseHandling.None,
            Converters =
            {
                new IsoDateTimeConverter { DateTimeStyles = System.Globalization.DateTimeStyles.AssumeUniversal }
            },
        };
    }
}
