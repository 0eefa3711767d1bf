/*
 * Posts the given object with the stored bearer token to the transaction history endpoint. The
 * JSON reply is converted to HistoryItem through GlobalFunction.ModelConverter, using the HTTP
 * provider resolved once in the constructor.
 */
using System.Threading.Tasks;
using DranoLia.Models.TransactionHistory;
using DranoLia.Services.HttpClientProvider;
using DranoLia.Utils;
using Xamarin.Forms;

namespace DranoLia.Services.TransactionHistory
{
    internal class HistoryService : IHistoryService
    {
        private IHttpClientProvider httpClientProvider;

        public HistoryService()
        {
            httpClientProvider = DependencyService.Get<IHttpClientProvider>();
        }

        public async Task<HistoryItem> PostTaskObjAsync(object obj)
        {
            string modelJson = await httpClientProvider.PostDataByAuth("mobile/History/GetTransactionHistory", obj);

            return GlobalFunction.ModelConverter<HistoryItem>(modelJson);
        }
    }
}
