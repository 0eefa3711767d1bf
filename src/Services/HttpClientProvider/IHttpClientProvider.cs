/*
 * Contract for string-returning HTTP helpers: a plain GET, a POST with an optional notification
 * token header, and a POST with the stored bearer token.
 */
using System.Threading.Tasks;

namespace DranoLia.Services.HttpClientProvider
{
    public interface IHttpClientProvider
    {
        Task<string> GetAsync(string url, string token = "");
        Task<string> PostAsync(string url, object obj, string notiToken = "");
        Task<string> PostDataByAuth(string url, object obj);
    }
}
