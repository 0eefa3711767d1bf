/*
 * Maps a township list response into Township entries of id and name. FromJson and ToJson use the
 * Register namespace's shared Converter.Settings from CustomerTypeItem.cs.
 */
using System;

using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace DranoLia.Models.Register
{
    public partial class TownshipItem
    {
        [JsonProperty("status")]
        public long Status { get; set; }

        [JsonProperty("messages")]
        public string Messages { get; set; }

        [JsonProperty("data")]
        public Township[] Data { get; set; }
    }

    public partial class Township
    {
        /// <summary>
        /// Bound to the township_id key; if the key is missing, the value stays at the default 0.
        /// </summary>
        [JsonProperty("township_id")]
        public int Township_Id { get; set; }

        [JsonProperty("township_name")]
        public string Township_Name { get; set; }
    }

    public partial class TownshipItem
    {
        public static TownshipItem FromJson(string json) => JsonConvert.DeserializeObject<TownshipItem>(json, Converter.Settings);
    }

    public static class TownshipSerialize
    {
        public static string ToJson(this TownshipItem self) => JsonConvert.SerializeObject(self, DranoLia.Models.Register.Converter.Settings);
    }

    /// <summary>
    /// Holds the same options as Converter.Settings: metadata keys are not processed, date strings
    /// stay strings until a date-typed property reads them, and offset-less times are taken as UTC.
    /// </summary>
    internal static class TownshipConverter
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
}
