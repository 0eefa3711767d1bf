/*
 * Maps a list of redemption records and provides JSON round-tripping for it. PendingItem wraps a
 * status, a message and Datum entries, and each entry decodes its Base64 icon on demand. FromJson
 * and ToJson share this namespace's Converter.Settings. ParseStringConverter turns numbers sent as
 * strings into long values, and UpdateItem carries member, redeem and car identifiers.
 */
using System;
using System.IO;
using Xamarin.Forms;
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace DranoLia.Models.OpportunityList.Pending
{
    public partial class PendingItem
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
        private Xamarin.Forms.ImageSource image;

        [JsonProperty("redeemid")]
        public long RedeemId { get; set; }

        [JsonProperty("Git")]
        public string Gift { get; set; }

        [JsonProperty("icon")]
        public string Icon { get; set; }

        /// <summary>
        /// Same rule as the other icon models: the icon is decoded afresh on each read, and a null
        /// Icon returns the last value set, or null.
        /// </summary>
        public Xamarin.Forms.ImageSource Image
        {
            get
            {
                if (Icon == null)
                    return image;
                byte[] Base64Stream = Convert.FromBase64String(Icon);
                image = Xamarin.Forms.ImageSource.FromStream(() => new System.IO.MemoryStream(Base64Stream));
                return image;
            }

            set => image = value;
        }

        [JsonProperty("star")]
        public long Star { get; set; }

        /// <summary>
        /// Because this is typed DateTime, the ISO converter in Converter.Settings parses it and
        /// treats a time without an offset as UTC.
        /// </summary>
        [JsonProperty("date")]
        public DateTime Date { get; set; }

        [JsonProperty("redeem_type")]
        public bool RedeemType { get; set; }

        [JsonProperty("carNo")]
        public string CarNo { get; set; }
    }

    public partial class PendingItem
    {
        public static PendingItem FromJson(string json) => JsonConvert.DeserializeObject<PendingItem>(json, Converter.Settings);
    }

    public static class Serialize
    {
        public static string ToJson(this PendingItem self) => JsonConvert.SerializeObject(self, DranoLia.Models.OpportunityList.Pending.Converter.Settings);
    }

    internal static class Converter
    {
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
    internal class ParseStringConverter : JsonConverter
    {
        /// <summary>
        /// Claims only long and long? targets.
        /// </summary>
        public override bool CanConvert(Type t) => t == typeof(long) || t == typeof(long?);

        public override object ReadJson(JsonReader reader, Type t, object existingValue, JsonSerializer serializer)
        {
            // A JSON null maps to null, which only a long? property can hold.
            if (reader.TokenType == JsonToken.Null) return null;
            // Reads the token as a string, so a JSON value "42" becomes 42L. A value that is not a
            // 64-bit integer, such as "4.5" or one beyond the Int64 range, throws.
            var value = serializer.Deserialize<string>(reader);
            long l;
            if (Int64.TryParse(value, out l))
            {
                return l;
            }
            throw new Exception("Cannot unmarshal type long");
        }

        public override void WriteJson(JsonWriter writer, object untypedValue, JsonSerializer serializer)
        {
            if (untypedValue == null)
            {
                serializer.Serialize(writer, null);
                return;
            }
            var value = (long)untypedValue;
            // Writes the number back as a string to mirror ReadJson, so 42L becomes "42".
            serializer.Serialize(writer, value.ToString());
        }

        /// <summary>
        /// Shared instance; the converter has no fields, so one instance can be reused everywhere.
        /// </summary>
        public static readonly ParseStringConverter Singleton = new ParseStringConverter();
    }

    /// <summary>
    /// Plain payload with no JSON attributes, so its keys are the property names as written.
    /// </summary>
    public class UpdateItem
    {
        public string MemberID { get; set; }
        public string redeemid { get; set; }
        public string carNo { get; set; }
    }
}
