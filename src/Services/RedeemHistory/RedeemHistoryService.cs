/*
 * Retrieves redeem history by posting a caller-built request object to a fixed relative path and
 * converting the JSON reply into a RedeemHistoryItem. This follows the same pattern as the
 * opportunity list service. The remaining interface methods throw NotSupportedException, and
 * nullable reference annotations are on for this file.
 */
#nullable enable
using DranoLia.Models.RedeemHistory;
using DranoLia.Services.HttpClientProvider;
using DranoLia.Utils;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace DranoLia.Services.RedeemHistory
{
    public class RedeemHistoryService : IRedeemHistoryService
    {
        private IHttpClientProvider httpClientProvider;
        public RedeemHistoryService()
        {
            // Under nullable annotations the field is non-nullable, so it is assigned here from
            // DependencyService.
            httpClientProvider = DependencyService.Get<IHttpClientProvider>();
        }

       
        public Task<IEnumerable<RedeemHistoryItem>> GetTaskAsync()
        {
            throw new NotSupportedException();
        }

        public Task<RedeemHistoryItem> GetTaskObjAsync()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// call api by mehtod post
        /// </summary>
        public async Task<RedeemHistoryItem> PostTaskObjAsync(dynamic obj)
        {
            // With a dynamic argument the call binds at run time, and its awaited result becomes a
            // string on assignment.
            string modelJson = await httpClientProvider.PostDataByAuth("mobile/History/GetRedeemHistory", obj);

            return GlobalFunction.ModelConverter<RedeemHistoryItem>(modelJson);
        }

        /// <summary>
        /// The list-returning post is not offered; callers need PostTaskObjAsync.
        /// </summary>
        public Task<IEnumerable<RedeemHistoryItem>> PostTaskAsync(object obj)
        {
            throw new NotSupportedException();
        }
    }
}
