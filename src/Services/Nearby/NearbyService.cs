/*
 * Calls a places web service directly, building absolute URLs from PlacesAddress so that
 * HttpClientProvider's base address is bypassed. Replies are parsed with NearbyItem.FromJson, and
 * the nearby search uses the coordinates in App's static fields.
 */
using System;
using System.Threading.Tasks;
using DranoLia.Models.Nearby;
using DranoLia.Services.HttpClientProvider;
using Xamarin.Forms;

namespace DranoLia.Services.Nearby
{
    internal class NearbyService : INearbyService
    {
        private IHttpClientProvider httpClientProvider;

        /// <summary>
        /// Read from DRANOLIA_PLACES_URL on each access; the value must end in a slash because
        /// paths are joined by plain concatenation.
        /// </summary>
        public static string PlacesAddress => Environment.GetEnvironmentVariable("DRANOLIA_PLACES_URL") ?? "https://maps.googleapis.com/maps/api/place/";

        public NearbyService()
        {
            httpClientProvider = DependencyService.Get<IHttpClientProvider>();
        }

        public async Task<NearbyItem> GetTaskObjAsync()
        {
            // Invariant formatting keeps a dot as the decimal separator whatever the device
            // culture, giving 16.8 rather than 16,8. The Places radius is in meters, and type
            // limits results to gas stations.
            string url = FormattableString.Invariant($"{PlacesAddress}nearbysearch/json?location={App.latitude},{App.longitude}&radius=5000&type=gas_station");

            return NearbyItem.FromJson(await httpClientProvider.GetAsync(url, ""));
        }

        public async Task<NearbyItem> GetDetailedNearBy(string placeid)
        {
            // EscapeDataString percent-encodes reserved characters in the id; a null id throws
            // ArgumentNullException before any request is made.
            string url = $"{PlacesAddress}details/json?place_id={Uri.EscapeDataString(placeid)}";

            return NearbyItem.FromJson(await httpClientProvider.GetAsync(url, ""));
        }
    }
}
