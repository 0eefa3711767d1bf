/*
 * Maps a reply that carries only a numeric status and a message. It is read and written with one
 * settings object local to this namespace.
 */
using System;

using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace DranoLia.Models.Rewards
{
    public partial class RewardsItem
    {
        [JsonProperty("status")]
        public long Status { get; set; }

        [JsonProperty("messages")]
        public string Messages { get; set; }


    }

    public partial class RewardsItem
    {
        public static RewardsItem FromJson(string json) => JsonConvert.DeserializeObject<RewardsItem>(json, Converter.Settings);
    }

    public static class Serialize
    {
        public static string ToJson(this RewardsItem self) => JsonConvert.SerializeObject(self, DranoLia.Models.Rewards.Converter.Settings);
    }

    internal static class Converter
    {
        /// <summary>
        /// Dates stay raw strings in the reader, and only date-typed properties are converted, with
        /// offset-less times treated as UTC. Metadata keys such as $type get no special handling.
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
