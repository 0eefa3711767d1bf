/*
 * Loads price data for one keyword with a GET request and builds the result with
 * PriceItem.FromJson. Every other interface method throws NotSupportedException, so
 * GetTaskObjAsyncByID is the only working entry point.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DranoLia.Models.Price;
using DranoLia.Services.HttpClientProvider;
using Xamarin.Forms;

namespace DranoLia.Services.Price
{
    internal class PriceService : IPriceService
    {

        private IHttpClientProvider httpClientProvider;
        public PriceService()
        {
            // The provider is resolved from DependencyService at construction, so it must be
            // registered first.
            httpClientProvider = DependencyService.Get<IHttpClientProvider>();
        }

        public Task<IEnumerable<PriceItem>> GetTaskAsync()
        {
            throw new NotSupportedException();
        }

        public Task<PriceItem> GetTaskObjAsync()
        {
            throw new NotSupportedException();
        }

        public async Task<PriceItem> GetTaskObjAsyncByID(string keywordId)
        {
            // keywordId goes into the query string as given; for example, "42" gives
            // api/mobile_pricelist?keywordid=42. The second GetAsync argument is an empty string.
            return PriceItem.FromJson(await httpClientProvider.GetAsync($"api/mobile_pricelist?keywordid={keywordId}", ""));
        }


        public Task<IEnumerable<PriceItem>> PostTaskAsync(object obj)
        {
            throw new NotSupportedException();
        }

        public Task<PriceItem> PostTaskObjAsync(object obj)
        {
            throw new NotSupportedException();
        }

    }
}
