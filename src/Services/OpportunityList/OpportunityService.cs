/*
 * Fetches opportunity list data by posting a caller-supplied request object to a fixed relative
 * path and turning the returned JSON text into an OpportunityItem. The other three interface
 * methods throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DranoLia.Models.OpportunityList;
using DranoLia.Services.HttpClientProvider;
using DranoLia.Utils;
using Xamarin.Forms;

namespace DranoLia.Services.OpportunityList
{
    internal class OpportunityService : IOpportunityService
    {

        private IHttpClientProvider httpClientProvider;

        public OpportunityService()
        {
            // The provider is resolved once from Xamarin.Forms DependencyService, so an
            // implementation must be registered before this constructor runs.
            httpClientProvider = DependencyService.Get<IHttpClientProvider>();
        }

        public Task<IEnumerable<OpportunityItem>> GetTaskAsync()
        {
            throw new NotSupportedException();
        }

        public Task<OpportunityItem> GetTaskObjAsync()
        {
            throw new NotSupportedException();
        }

        public Task<IEnumerable<OpportunityItem>> PostTaskAsync(object obj)
        {
            throw new NotSupportedException();
        }

        public async Task<OpportunityItem> PostTaskObjAsync(dynamic obj)
        {
            // Because obj is dynamic, this call binds at run time, and its awaited result is
            // converted to string on assignment.
            string modelJson = await httpClientProvider.PostDataByAuth("mobile/History/GetOpportunityList", obj);

            // ModelConverter is called with OpportunityItem as the target type for the raw JSON
            // text.
            return GlobalFunction.ModelConverter<OpportunityItem>(modelJson);
        }
    }
}
