/*
 * Fetches the CSR list with a GET relative to the API base address and converts the JSON reply to
 * CsrItem through GlobalFunction.ModelConverter. The HTTP provider is resolved from
 * DependencyService once, in the constructor.
 */
using System.Threading.Tasks;
using DranoLia.Models.CSR;
using DranoLia.Services.HttpClientProvider;
using DranoLia.Utils;
using Xamarin.Forms;

namespace DranoLia.Services.CSR
{
    internal class CSRService : ICSRService
    {
        private IHttpClientProvider httpClientProvider;

        public CSRService()
        {
            httpClientProvider = DependencyService.Get<IHttpClientProvider>();
        }

        public async Task<CsrItem> GetTaskObjAsync()
        {
            string modelJson = await httpClientProvider.GetAsync("mobile/CSR/GetCSRList", "");

            return GlobalFunction.ModelConverter<CsrItem>(modelJson);
        }
    }
}
