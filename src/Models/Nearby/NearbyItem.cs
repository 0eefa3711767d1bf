/*
 * Holds the parsed reply of a nearby-places lookup: a status string, attribution entries, a
 * results array and a single result. FromJson builds it from JSON text with the namespace's
 * Converter settings.
 */
using System;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace DranoLia.Models.Nearby
{
    public partial class NearbyItem
    {
        [JsonProperty("html_attributions")]
        public object[] HtmlAttributions { get; set; }

        [JsonProperty("results")]
        public Result[] Results { get; set; }

        [JsonProperty("result")]
        public Result Result { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }
    }
    public partial class NearbyItem

    {
        public static NearbyItem FromJson(string json) => JsonConvert.DeserializeObject<NearbyItem>(json, DranoLia.Models.Nearby.Converter.Settings);
    }
}
