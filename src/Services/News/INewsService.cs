/*
 * Contract for fetching the news list as a single NewsItem.
 */
using System.Threading.Tasks;
using DranoLia.Models.News;

namespace DranoLia.Services.News
{
    public interface INewsService
    {
        Task<NewsItem> GetTaskObjAsync();
    }
}
