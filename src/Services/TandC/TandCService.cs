/*
 * Returns the terms and conditions response body unparsed, whatever its status code. It uses the
 * HTTP provider resolved from DependencyService in the constructor.
 */
using System.Threading.Tasks;
using DranoLia.Services.HttpClientProvider;
using Xamarin.Forms;

namespace DranoLia.Services.TandC
{
    internal class TandCService : ITandCService
    {
        private IHttpClientProvider httpClientProvider;

        public TandCService()
        {
            httpClientProvider = DependencyService.Get<IHttpClientProvider>();
        }

        public async Task<string> GetTandCAsync()
        {
            return await httpClientProvider.GetAsync("mobile/TermsAndConditions/GetTandC", "");
        }
    }
}
