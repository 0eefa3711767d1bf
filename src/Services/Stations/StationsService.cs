/*
 * Fetches the station list with a GET relative to the API base address and parses it with
 * StationItem.FromJson. The HTTP provider is resolved once from DependencyService in the
 * constructor.
 */
using System.Threading.Tasks;
using DranoLia.Models.Stations;
using DranoLia.Services.HttpClientProvider;
using Xamarin.Forms;

namespace DranoLia.Services.Stations
{
    internal class StationsService : IStationsService
    {
        private IHttpClientProvider httpClientProvider;

        public StationsService()
        {
            httpClientProvider = DependencyService.Get<IHttpClientProvider>();
        }

        public async Task<StationItem> GetTaskObjAsync()
        {
            string modelJson = await httpClientProvider.GetAsync("mobile/Station/GetStationList", "");

            return StationItem.FromJson(modelJson);
        }
    }
}
