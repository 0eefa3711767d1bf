/*
 * Sends authenticated POST requests to mobile member-dashboard endpoints and turns the JSON
 * replies into model objects. Every request goes through one IHttpClientProvider, resolved from
 * the Xamarin.Forms DependencyService when the service is constructed, so the provider must be
 * registered before then. The profile-image and contact-message calls return null on any failure.
 * The dashboard and point-expiry calls let exceptions reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DranoLia.Models.Contact;
using DranoLia.Models.MemberDashboard;
using DranoLia.Services.HttpClientProvider;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DranoLia.Services.MemberDashboard
{
    class MemberService : IMemberService
    {
        IHttpClientProvider httpClientProvider;
        public MemberService()
        {
            httpClientProvider = Xamarin.Forms.DependencyService.Get<IHttpClientProvider>();
        }

        public async Task<ProfileItem> GetProfileImage(object strFileName)
        {
            try
            {
                string response = await httpClientProvider.PostDataByAuth("mobile/fileservice/Download/MembersProfile", strFileName);

                // JObject.Parse throws unless the reply is a JSON object, for example a JSON
                // array, and the catch below then turns that into a null result.
                return JsonConvert.DeserializeObject<ProfileItem>(JObject.Parse(response).ToString());
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        public Task<IEnumerable<MemberItem>> GetTaskAsync()
        {
            throw new NotImplementedException();
        }

        public Task<MemberItem> GetTaskObjAsync()
        {
            throw new NotImplementedException();
        }

        public Task<IEnumerable<MemberItem>> PostTaskAsync(object obj)
        {
            throw new NotImplementedException();
        }

        public async Task<MemberItem> PostTaskObjAsync(object obj)
        {
            string response = await httpClientProvider.PostDataByAuth("mobile/MemberRegister/GetMemberDashboard", obj);
            // There is no try block here, so network or parsing errors propagate to the caller
            // instead of producing null.
            return MemberItem.FromJson(response);
        }

        public async Task<MemberItem> GetPointExpiryAsync(object obj)
        {
            string response = await httpClientProvider.PostDataByAuth("mobile/NotificationCallApi/SendPointExpireOnDashboard", obj);
            return MemberItem.FromJson(response);
        }

        public async Task<MessageItem> PostMessage(object obj)
        {
            MessageItem message = null;

            try
            {
                // Uses the same parse-then-deserialize route as the profile image, so a non-object
                // reply or a failed post yields null.
                message = JsonConvert.DeserializeObject<MessageItem>(JObject.Parse(await httpClientProvider.PostDataByAuth("mobile/MemberRegister/SaveContact", obj)).ToString());
            }
            catch (Exception ex)
            {
                message = null;
            }

            return message;
        }
    }
}
