/*
 * Fetches the news list with a GET relative to the API base address and converts the JSON reply to
 * NewsItem through GlobalFunction.ModelConverter. It uses the HTTP provider resolved once in the
 * constructor.
 */
using System.Threading.Tasks;
using DranoLia.Models.News;
using DranoLia.Services.HttpClientProvider;
using DranoLia.Utils;
using Xamarin.Forms;

namespace DranoLia.Services.News
{
    internal class NewsService : INewsService
    {
        private IHttpClientProvider httpClientProvider;

        public NewsService()
        {
            httpClientProvider = DependencyService.Get<IHttpClientProvider>();
        }

        public async Task<NewsItem> GetTaskObjAsync()
        {
            string modelJson = await httpClientProvider.GetAsync("mobile/News/GetNewsList", "");

            return GlobalFunction.ModelConverter<NewsItem>(modelJson);
        }
    }
}
