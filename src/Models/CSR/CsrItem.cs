/*
 * JSON shapes for the CSR list response: a status string and an array of entries. Each entry has
 * an id, English and mm-prefixed title and description, an image string and a modification time.
 */
using System;
using Newtonsoft.Json;

namespace DranoLia.Models.CSR
{
    public partial class CsrItem
    {
        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("csrlist")]
        public Csrlist[] Csrlist { get; set; }
    }

    public partial class Csrlist
    {
        [JsonProperty("id")]
        public long Id { get; set; }

        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("mmtitle")]
        public string Mmtitle { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("mmdescription")]
        public string Mmdescription { get; set; }

        [JsonProperty("image")]
        public string Image { get; set; }

        /// <summary>
        /// DateTimeOffset keeps the offset sent in the JSON; a missing key leaves the default
        /// value.
        /// </summary>
        [JsonProperty("modified")]
        public DateTimeOffset Modified { get; set; }
    }
}
