/*
 * Maps a news feed response. NewsItem carries a status string, an array of Newslist entries, a
 * total count, image links keyed by string, a news date, the current date as text and a server
 * address. Each Newslist entry keeps the raw image path from JSON and builds a full image address
 * from it whenever it is read.
 */
using System;
using System.Collections.Generic;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace DranoLia.Models.News
{
    public partial class NewsItem
    {
        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("newslist")]
        public Newslist[] Newslist { get; set; }

        [JsonProperty("allnews_count")]
        public int AllnewsCount { get; set; }

        [JsonProperty("news_image")]
        public Dictionary<string, Uri> NewsImage { get; set; }

        [JsonProperty("news_date")]
        public DateTime NewsDate { get; set; }

        [JsonProperty("currentdate")]
        public string Currentdate { get; set; }

        [JsonProperty("serverurl")]
        public Uri Serverurl { get; set; }
    }

    public partial class Newslist
    {
        private string image;

        [JsonProperty("class")]
        public string ClassStr { get; set; }

        [JsonProperty("id")]
        public long Id { get; set; }

        [JsonProperty("created")]
        public DateTimeOffset Created { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("draft")]
        public bool Draft { get; set; }

        /// <summary>
        /// Raw path exactly as sent in JSON under the image key; the Image property is derived from
        /// it.
        /// </summary>
        [JsonProperty("image")]
        public string ImagePath { get; set; }

        /// <summary>
        /// Has no JSON attribute. Its getter rebuilds the value on every read by putting a fixed
        /// render address in front of ImagePath and overwrites the backing field, so a value
        /// assigned through the setter is replaced on the next read. A null ImagePath yields only
        /// the prefix, because string concatenation treats null as empty.
        /// </summary>
        public string Image
        {
            get { image = "https://www.fuelmembers.example/fileResource/render/" + ImagePath; return image; }

            set => image = value;
        }

        [JsonProperty("mmdescription")]
        public string Mmdescription { get; set; }

        [JsonProperty("mmshortdescription")]
        public string Mmshortdescription { get; set; }

        [JsonProperty("mmtitle")]
        public string Mmtitle { get; set; }

        [JsonProperty("modified")]
        public DateTimeOffset Modified { get; set; }

        [JsonProperty("shortdescription")]
        public string Shortdescription { get; set; }

        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("type")]
        public long Type { get; set; }
    }
}
