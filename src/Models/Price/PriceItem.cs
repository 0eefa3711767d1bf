using System.Collections.Generic;
using Newtonsoft.Json;

namespace DranoLia.Models.Price
{
    public partial class PriceItem
    {
        [JsonProperty("keywordInstance")]
        public KeywordInstance[] KeywordInstance { get; set; }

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

    public partial class PriceItem
    {
        public static PriceItem FromJson(string json) => JsonConvert.DeserializeObject<PriceItem>(json, DranoLia.Models.Price.Converter.Settings);
    }
}
