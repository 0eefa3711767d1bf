/*
 * Maps a division list response into State entries, each holding an id and a name. JSON conversion
 * goes through the Register namespace's shared settings.
 */
using System;

using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace DranoLia.Models.Register
{
    public partial class RegionItem
    {
        [JsonProperty("status")]
        public long Status { get; set; }

        [JsonProperty("messages")]
        public string Messages { get; set; }

        [JsonProperty("data")]
        public State[] Data { get; set; }
    }

    public partial class State
    {
        [JsonProperty("divisionid")]
        public int DivisionId { get; set; }

        [JsonProperty("division_name")]
        public string Division_Name { get; set; }
    }

    public partial class RegionItem
    {
        /// <summary>
        /// Resolves to Converter in this namespace, which is declared in CustomerTypeItem.cs, so a
        /// change there changes how regions are parsed.
        /// </summary>
        public static RegionItem FromJson(string json) => JsonConvert.DeserializeObject<RegionItem>(json, Converter.Settings);
    }

    public static class RegionSerialize
    {
        /// <summary>
        /// Writes with the same shared settings that FromJson uses, so reading and writing follow
        /// one date rule.
        /// </summary>
        public static string ToJson(this RegionItem self) => JsonConvert.SerializeObject(self, DranoLia.Models.Register.Converter.Settings);
    }

    internal static class RegionConverter
    {
        /// <summary>
        /// Holds the same options as Converter.Settings: no metadata handling, date strings kept as
        /// strings until a date-typed property needs them, and offset-less times read as UTC.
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
