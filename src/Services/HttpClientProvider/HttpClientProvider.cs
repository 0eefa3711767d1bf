/*
 * Sends every API request through one static HttpClient and returns the response body as a string
 * without looking at the status code. A non-success body comes back the same way as a success
 * body. Relative paths resolve against BaseAddress, taken from the DRANOLIA_API_URL environment
 * variable when it is set, while absolute URLs are used as given. POST bodies are the object
 * serialized to UTF-8 JSON by CreatePostRequest, and PostDataByAuth adds a bearer token read from
 * ISettingService.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using DranoLia.Services.Settings;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace DranoLia.Services.HttpClientProvider
{
    public class HttpClientProvider : IHttpClientProvider
    {
        /// <summary>
        /// Read on every access, so a changed variable applies from the next request. A relative
        /// path is appended only if the base ends in a slash: a base ending in /api/ plus
        /// mobile/News/GetNewsList gives /api/mobile/News/GetNewsList, while a base ending in /api
        /// would lose the api segment.
        /// </summary>
        public static string BaseAddress => Environment.GetEnvironmentVariable("DRANOLIA_API_URL") ?? "https://app.example/api/";

        /// <summary>
        /// One client is shared by all instances and reuses its connections; HttpClient's default
        /// 100-second timeout applies.
        /// </summary>
        static readonly HttpClient client = new HttpClient();

        public async Task<string> GetAsync(string url, string token = "")
        {
            // When url is absolute, as NearbyService passes it, the Uri constructor takes it as is
            // and BaseAddress is ignored.
            var response = await client.GetAsync(new Uri(new Uri(BaseAddress), url));
            return await response.Content.ReadAsStringAsync();
        }

        public async Task<string> PostAsync(string url, object obj, string notiToken = "")
        {
            var request = CreatePostRequest(url, obj);
            if (!string.IsNullOrEmpty(notiToken))
            {
                // A null or empty token both skip this custom header.
                request.Headers.Add("NotiToken", notiToken);
            }
            var response = await client.SendAsync(request);
            return await response.Content.ReadAsStringAsync();
        }

        public async Task<string> PostDataByAuth(string url, object obj)
        {
            var request = CreatePostRequest(url, obj);
            // The token is read from settings on each call, so a newly stored token applies to the
            // next request.
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", DependencyService.Get<ISettingService>().AuthAccessToken);
            var response = await client.SendAsync(request);
            return await response.Content.ReadAsStringAsync();
        }

        HttpRequestMessage CreatePostRequest(string url, object obj)
        {
            // A fresh HttpRequestMessage is built per call because a request message cannot be
            // sent twice.
            return new HttpRequestMessage(HttpMethod.Post, new Uri(new Uri(BaseAddress), url))
            {
                // Default Newtonsoft settings keep C# property names as keys; a null obj becomes
                // the JSON text null.
                Content = new StringContent(JsonConvert.SerializeObject(obj), Encoding.UTF8, "application/json")
            };
        }
    }
}
