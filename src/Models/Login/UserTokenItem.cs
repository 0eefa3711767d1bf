/*
 * Login reply shape: a member object carrying the access token, a numeric member id, the
 * profile-completion status and a message. FromJson parses it with the Converter.Settings found in
 * the Notification models namespace.
 */
using Newtonsoft.Json;

namespace DranoLia.Models.Login
{
    public partial class UserTokenItem
    {
        [JsonProperty("member")]
        public MemberToken Member { get; set; }
    }

    public partial class MemberToken
    {
        [JsonProperty("access_token")]
        public string AccessToken { get; set; }

        [JsonProperty("member_id")]
        public long MemberId { get; set; }

        [JsonProperty("complete_profile_status")]
        public string Complete_Profile_Status { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }
    }

    public partial class UserTokenItem
    {
        /// <summary>
        /// Malformed JSON throws a JsonReaderException, while the literal null yields a null
        /// result.
        /// </summary>
        public static UserTokenItem FromJson(string json) => JsonConvert.DeserializeObject<UserTokenItem>(json, DranoLia.Models.Notification.Converter.Settings);
    }
}
