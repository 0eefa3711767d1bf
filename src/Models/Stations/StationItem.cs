/*
 * Maps a station search response: a status, a list of stations, and a latitude and longitude at
 * the top level. Each Station has an id kept as text, addresses, names, a phone number and
 * optional coordinates. FromJson and ToJson share one settings object.
 */
using System;

using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace DranoLia.Models.Stations
{
    public partial class StationItem
    {
        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("station")]
        public Station[] Station { get; set; }

        /// <summary>
        /// The top-level position uses the key lat, while each station uses the key latitude.
        /// </summary>
        [JsonProperty("lat")]
        public double Lat { get; set; }

        [JsonProperty("longitude")]
        public double Longitude { get; set; }
    }

    public partial class Station
    {
        /// <summary>
        /// Typed as a string, so an id sent as a JSON number is converted to its text form.
        /// </summary>
        [JsonProperty("stationid")]
        public string Stationid { get; set; }

        [JsonProperty("address")]
        public string Address { get; set; }

        [JsonProperty("addressmm")]
        public string Addressmm { get; set; }

        /// <summary>
        /// Nullable, so a JSON null or a missing key leaves no coordinate rather than 0. Callers
        /// need to check HasValue before placing the station.
        /// </summary>
        [JsonProperty("latitude")]
        public double? Latitude { get; set; }

        [JsonProperty("longitude")]
        public double? Longitude { get; set; }

        [JsonProperty("telephone")]
        public string Telephone { get; set; }

        [JsonProperty("stationnamemm")]
        public string Stationnamemm { get; set; }

        [JsonProperty("stationname")]
        public string Stationname { get; set; }
    }

    public partial class StationItem
    {
        public static StationItem FromJson(string json) => JsonConvert.DeserializeObject<StationItem>(json, Converter.Settings);
    }

    public static class Serialize
    {
        public static string ToJson(this StationItem self) => JsonConvert.SerializeObject(self, DranoLia.Models.Stations.Converter.Settings);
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
}
