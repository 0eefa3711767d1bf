/*
 * Maps a price response and defines a flat row for display. PriceItem holds keyword records, a
 * Prices map from string keys to current prices, and a list of grade ids and names. PriceAllList
 * pairs a grade id and name with CurPrice held as a string rather than a long. JSON goes through
 * Converter.Settings in both directions.
 */
using System;
using System.Collections.Generic;

using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace DranoLia.Models.Price
{
    public partial class PriceItem
    {
        [JsonProperty("keywordInstance")]
        public KeywordInstance[] KeywordInstance { get; set; }

        /// <summary>
        /// Keys come from JSON object property names, so they are always strings, for example "3"
        /// and not 3, even when they look numeric.
        /// </summary>
        [JsonProperty("prices")]
        public Dictionary<string, Prices> Prices { get; set; }

        [JsonProperty("gradeinstanceList")]
        public GradeinstanceList[] GradeinstanceList { get; set; }
    }

    public partial class GradeinstanceList
    {
        [JsonProperty("gradeid")]
        public int Gradeid { get; set; }

        [JsonProperty("gradename")]
        public string Gradename { get; set; }
    }

    public partial class KeywordInstance
    {
        [JsonProperty("class")]
        public string Class { get; set; }

        /// <summary>
        /// Typed object, so Json.NET stores a primitive for a plain value and a JToken for an
        /// object or array.
        /// </summary>
        [JsonProperty("id")]
        public object Id { get; set; }

        [JsonProperty("isactive")]
        public bool Isactive { get; set; }

        [JsonProperty("keywordid")]
        public long Keywordid { get; set; }

        [JsonProperty("keywordname")]
        public string Keywordname { get; set; }

        [JsonProperty("keywordnamemm")]
        public string Keywordnamemm { get; set; }

        [JsonProperty("keywordtype")]
        public string Keywordtype { get; set; }

        /// <summary>
        /// Parsed by the ISO converter; a time written without an offset is taken as UTC.
        /// </summary>
        [JsonProperty("modifieddate")]
        public DateTimeOffset Modifieddate { get; set; }

        [JsonProperty("stationid")]
        public Stationid Stationid { get; set; }
    }

    public partial class Stationid
    {
        [JsonProperty("class")]
        public string Class { get; set; }

        [JsonProperty("id")]
        public object Id { get; set; }
    }

    public class Prices
    {
        /// <summary>
        /// Each entry of the Prices map holds only this current price, as a 64-bit integer.
        /// </summary>
        [JsonProperty("curPrice")]
        public long CurPrice { get; set; }
    }

    public class PriceAllList
    {
        public string CurPrice { get; set; }
        public int Gradeid { get; set; }
        public string Gradename { get; set; }
    }
    public partial class PriceItem
    {
        public static PriceItem FromJson(string json) => JsonConvert.DeserializeObject<PriceItem>(json, DranoLia.Models.Price.Converter.Settings);
    }

    public static class Serialize
    {
        public static string ToJson(this PriceItem self) => JsonConvert.SerializeObject(self, DranoLia.Models.Price.Converter.Settings);
    }

    internal static class Converter
    {
        /// <summary>
        /// Date strings stay strings in the reader, and only date-typed properties such as
        /// Modifieddate are converted.
        /// </summary>
        public static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            MetadataPropertyHandling = MetadataPropertyHandling.Ignore,
            DateParseHandling = DateParseHandling.None,
            Converters =
            {
                new IsoDateTimeConverter { DateTimeStyles = DateTimeStyles.AssumeUniversal }
            },
        };
    }
}
