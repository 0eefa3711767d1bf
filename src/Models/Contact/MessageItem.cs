/*
 * Reply to a contact message: an integer status and a text message, read from the status and
 * messages keys.
 */
using Newtonsoft.Json;

namespace DranoLia.Models.Contact
{
    public partial class MessageItem
    {
        [JsonProperty("status")]
        public int Status { get; set; }

        [JsonProperty("messages")]
        public string Messages { get; set; }
    }
}
