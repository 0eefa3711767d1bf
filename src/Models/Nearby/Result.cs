/*
 * JSON shapes for a place result: name, place id, two phone number forms, a formatted address, the
 * vicinity, and a geometry whose location holds latitude and longitude. Converter supplies
 * serializer settings for this namespace. They ignore metadata properties such as $id, leave
 * date-like strings unparsed in untyped tokens, and read typed date strings with no offset as UTC.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace DranoLia.Models.Nearby
{
    public partial class Result
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("place_id")]
        public string PlaceId { get; set; }

        [JsonProperty("geometry")]
        public Geometry Geometry { get; set; }

        [JsonProperty("formatted_phone_number")]
        public string Formatted_Phone_Number { get; set; }

        [JsonProperty("international_phone_number")]
        public string International_Phone_Mumber { get; set; }

        [JsonProperty("formatted_address")]
        public string Formatted_Address { get; set; }

        [JsonProperty("vicinity")]
        public string Vicinity { get; set; }
    }

    public partial class Geometry
    {
        [JsonProperty("location")]
        public Location Location { get; set; }
    }

    public partial class Location
    {
        /// <summary>
        /// Coordinates in degrees, read as doubles from the lat and lng keys.
        /// </summary>
        [JsonProperty("lat")]
        public double Lat { get; set; }

        [JsonProperty("lng")]
        public double Lng { get; set; }
    }

    internal static class Converter
    {
        /// <summary>
        /// DateParseHandling.None stops the reader from turning strings into dates on its own, so
        /// only typed DateTime properties go through the IsoDateTimeConverter. AssumeUniversal
        /// makes a timestamp written without an offset count as UTC instead of local time.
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
