/*
 * Sends caller-supplied request objects to two server endpoints through a shared HTTP provider and
 * turns each string reply into a PendingItem.
 */
using DranoLia.Models.OpportunityList.Pending;
using DranoLia.Services.HttpClientProvider;
using DranoLia.Utils;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace DranoLia.Services.OpportunityList.Pending
{
    class PendingService:IPendingService
    {
        IHttpClientProvider httpClientProvider;
        public PendingService()
        {
            // The provider is looked up from Xamarin.Forms DependencyService once, at
            // construction, so an implementation must be registered before this service is
            // created.
            this.httpClientProvider = DependencyService.Get<IHttpClientProvider>();
        }
        public async Task<PendingItem> PostTaskObjAsync(object obj)
        {
            string response = await httpClientProvider.PostDataByAuth("mobile/History/GetPendingRedeemlist", obj);
            // The reply is parsed with GlobalFunction.ModelConverter.
            return GlobalFunction.ModelConverter<PendingItem>(response);
        }
        #region Interface Method
        public Task<IEnumerable<PendingItem>> GetTaskAsync()
        {
            throw new NotImplementedException();
        }

      

        public Task<PendingItem> GetTaskObjAsync()
        {
            throw new NotImplementedException();
        }

        public Task<IEnumerable<PendingItem>> PostTaskAsync(object obj)
        {
            throw new NotImplementedException();
        }

        public async Task<PendingItem> UpdateItem(object obj)
        {
            string response = await httpClientProvider.PostDataByAuth("mobile/History/UpdateRedeem", obj);
            // This reply goes through PendingItem.FromJson rather than ModelConverter, so a change
            // to the server's reply format must be checked against both parsers.
            return PendingItem.FromJson(response);
        }
        #endregion
    }
}
