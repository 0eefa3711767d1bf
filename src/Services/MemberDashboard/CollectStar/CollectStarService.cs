/*
 * Posts the given object to the CheckRedeemCode endpoint through the authenticated HTTP provider
 * and deserializes the JSON reply into a RedeemItem. The remaining interface members throw
 * NotSupportedException.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DranoLia.Models.MemberDashboard;
using DranoLia.Services.HttpClientProvider;
using Xamarin.Forms;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DranoLia.Services.MemberDashboard.CollectStar
{
    class CollectStarService : ICollectStarService
    {

        IHttpClientProvider httpClientProvider;

        public CollectStarService()
        {
            // Resolved once from DependencyService. If nothing is registered, the post below
            // throws inside the try, and the method returns null.
            httpClientProvider = DependencyService.Get<IHttpClientProvider>();
        }

        public Task<IEnumerable<RedeemItem>> GetTaskAsync()
        {
            throw new NotSupportedException();
        }

        public async Task<RedeemItem> PostTaskObjAsync(dynamic obj)
        {
            // Stays null unless posting, parsing and deserializing all succeed. Any exception is
            // swallowed, so callers see null instead of an error.
            RedeemItem request = null;

            try
            {
              
                string message = await httpClientProvider.PostDataByAuth("mobile/MemberRegister/CheckRedeemCode", obj);
                // The reply must be a JSON object; an array or non-JSON text throws here.
                JObject json = JObject.Parse(message);
                request= JsonConvert.DeserializeObject<RedeemItem>(json.ToString());
              
            }
            catch (Exception)
            {
                
            }

            return request;

          
        }

        public Task<RedeemItem> GetTaskObjAsync()
        {
            throw new NotSupportedException();
        }

        public Task<IEnumerable<RedeemItem>> PostTaskAsync(object obj)
        {
            throw new NotSupportedException();
        }
    }
}
