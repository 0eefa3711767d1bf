/*
 * Maps a customer-type list response and declares the Register namespace's Converter.Settings.
 * RegionItem, TownshipItem and this file all use those settings in FromJson and ToJson. Each Datum
 * carries an item id and label plus member id and token fields, and the same Datum type is the
 * data element of RegisterItem.
 */
using System;

using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace DranoLia.Models.Register
{
    public partial class CustomerTypeItem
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
        [JsonProperty("itemID")]
        public int ItemId { get; set; }

        [JsonProperty("item")]
        public string Item { get; set; }

        [JsonProperty("memberid")]
        public string Memberid { get; set; }

        [JsonProperty("token")]
        public string Token { get; set; }
    }

    public partial class CustomerTypeItem
    {
        public static CustomerTypeItem FromJson(string json) => JsonConvert.DeserializeObject<CustomerTypeItem>(json, Converter.Settings);
    }

    public static class Serialize
    {
        public static string ToJson(this CustomerTypeItem self) => JsonConvert.SerializeObject(self, DranoLia.Models.Register.Converter.Settings);
    }

    internal static class Converter
    {
        /// <summary>
        /// Because RegionItem and TownshipItem parse and write through these settings as well, a
        /// change here alters all three. Date strings stay strings while reading, and only
        /// date-typed properties are converted, treating a time without an offset as UTC.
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
