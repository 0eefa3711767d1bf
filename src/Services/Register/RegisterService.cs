/*
 * Fetches region, township and customer-type lists, saves a member registration and uploads a
 * member photo. The lookup and save calls go through an HTTP client provider resolved in the
 * constructor, and photo upload goes through GlobalFunction.UploadPhoto. The lookup methods hand
 * the raw response string to a model's FromJson. Save and upload parse the response as a JSON
 * object, deserialize it into RegisterItem, and return null on any exception.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Threading.Tasks;
using DranoLia.Models.Register;
using Newtonsoft.Json.Linq;
using System.Net.Http;
using DranoLia.Utils;

namespace DranoLia.Services.Register
{
    class RegisterService : IRegisterService
    {
        private HttpClientProvider.IHttpClientProvider httpClientProvider;
        public RegisterService()
        {
            // Resolved once per instance from the Xamarin.Forms DependencyService and shared by
            // every request method.
            httpClientProvider = Xamarin.Forms.DependencyService.Get<HttpClientProvider.IHttpClientProvider>();
        }
        public async Task<RegionItem> GetAllRegionList()
        {
            return RegionItem.FromJson(await httpClientProvider.GetAsync("mobile/MemberRegister/GetDivision", ""));
        }

        public async Task<TownshipItem> GetTownshipList(object obj)
        {
            return TownshipItem.FromJson(await httpClientProvider.PostAsync("mobile/MemberRegister/GetTownship", obj));
        }

        public async Task<CustomerTypeItem> GetCustomerTypeList(object obj)
        {
            return CustomerTypeItem.FromJson(await httpClientProvider.GetAsync("mobile/MemberRegister/GetCustomerType", ""));

        }

        /// <summary>
        /// These interface members are not implemented and throw whenever called.
        /// </summary>
        public Task<IEnumerable<RegisterItem>> GetTaskAsync()
        {
            throw new NotSupportedException();
        }

        public Task<RegisterItem> GetTaskObjAsync()
        {
            throw new NotSupportedException();
        }

        public async Task<RegisterItem> PostTaskObjAsync(object obj)
        {
            // A null result stands for any failure, whether the request failed, the JSON did not
            // parse or deserialization failed.
            RegisterItem resultItem = null;
            try
            {
                // JObject.Parse throws on a response that is not a JSON object, such as an array,
                // which sends control to the catch.
                resultItem = JsonConvert.DeserializeObject<RegisterItem>(JObject.Parse(await httpClientProvider.PostAsync("mobile/MemberRegister/SaveMemberList", obj, App._NOTI_TOKEN)).ToString());
            }
            catch (Exception)
            {
                resultItem = null;
            }
            return resultItem;
        }

        public Task<IEnumerable<RegisterItem>> PostTaskAsync(object obj)
        {
            throw new NotSupportedException();
        }

        public async Task<RegisterItem> UploadPhoto(string filepath, string memberID, string token)
        {
            RegisterItem resultItem = null;
            try
            {
                // Shares the save path's handling, where a non-object response or a failed upload
                // yields null.
                resultItem = JsonConvert.DeserializeObject<RegisterItem>(JObject.Parse(await GlobalFunction.UploadPhoto(filepath, memberID, token, "",false)).ToString());
            }
            catch (Exception)
            {
                resultItem = null;
            }
            return resultItem;
        }
    }
}
