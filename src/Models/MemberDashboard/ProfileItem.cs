/*
 * Deserializes a status code, messages and a base64 image string from JSON, and exposes that image
 * as a Xamarin.Forms ImageSource built on demand.
 */
using Newtonsoft.Json;

namespace DranoLia.Models.MemberDashboard
{
    public partial class ProfileItem
    {
        [JsonProperty("status")]
        public int Status { get; set; }

        [JsonProperty("messages")]
        public string Messages { get; set; }

        [JsonProperty("profileimage")]
        public string ProfileImageString { get; set; }

        [JsonIgnore]
        public Xamarin.Forms.ImageSource ProfileImage
        {
            get
            {
                if (ProfileImageString == null)
                    return null;
                // Decoding runs on every read, and malformed base64 throws FormatException.
                byte[] Base64Stream = System.Convert.FromBase64String(ProfileImageString);
                // Each call of the factory opens a fresh MemoryStream over the same bytes.
                return Xamarin.Forms.ImageSource.FromStream(() => new System.IO.MemoryStream(Base64Stream));
            }
        }
    }
}
