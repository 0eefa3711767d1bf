/*
 * Reply shape shared by the forgot, reset and change password calls in ILoginService. It holds an
 * integer status, a messages text and an array of phone and email pairs.
 */
using Newtonsoft.Json;

namespace DranoLia.Models.Login
{
    public partial class ForgotItem
    {
        [JsonProperty("status")]
        public int Status { get; set; }

        [JsonProperty("messages")]
        public string Messages { get; set; }

        [JsonProperty("data")]
        public ForgotData[] Data { get; set; }
    }

    public partial class ForgotData
    {
        [JsonProperty("phone")]
        public string Phone { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }
    }
}
