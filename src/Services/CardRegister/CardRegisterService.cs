/*
 * Sends card-registration data and the member photo, and returns the server's reply as a
 * RegisterItem or null. SaveMemberCardUser posts with the stored bearer token through
 * PostDataByAuth. MemberCardUserUploadPhoto hands the file path, member id and token to
 * GlobalFunction.UploadPhoto. A failed request, a reply that is not a JSON object, or a
 * deserialization error all end in a null result rather than an exception.
 */
using System;
using System.Threading.Tasks;
using DranoLia.Models.Register;
using DranoLia.Services.HttpClientProvider;
using DranoLia.Utils;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;

namespace DranoLia.Services.CardRegister
{
    internal class CardRegisterService : ICardRegisterService
    {
        private IHttpClientProvider httpClientProvider;

        public CardRegisterService()
        {
            httpClientProvider = DependencyService.Get<IHttpClientProvider>();
        }

        public async Task<RegisterItem> SaveMemberCardUser(object obj)
        {
            RegisterItem resultItem = null;
            try
            {
                // JObject.Parse accepts only a JSON object and throws on an array or a non-JSON
                // body such as an HTML error page. The parsed object is then written back to text
                // and deserialized into RegisterItem.
                resultItem = JsonConvert.DeserializeObject<RegisterItem>(JObject.Parse(await httpClientProvider.PostDataByAuth("mobile/MemberRegister/SaveMemberCardUser", obj)).ToString());
            }
            catch (Exception)
            {
                resultItem = null;
            }
            return resultItem;
        }

        public async Task<RegisterItem> MemberCardUserUploadPhoto(string filepath, string memberID, string token)
        {
            RegisterItem resultItem = null;
            try
            {
                // The upload reply goes through the same object check and re-parse as the
                // registration reply.
                resultItem = JsonConvert.DeserializeObject<RegisterItem>(JObject.Parse(await GlobalFunction.UploadPhoto(filepath, memberID, token, "", false)).ToString());
            }
            catch (Exception)
            {
                resultItem = null;
            }
            return resultItem;
        }
    }
}
