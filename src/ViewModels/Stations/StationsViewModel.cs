/*
 * Fetches the station list and replaces the contents of StationList with it. LoadItemsCommand runs
 * the load. IsBusy makes a call that arrives during a running load return at once. Errors are
 * swallowed.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;
using DranoLia.Services.Stations;
using DranoLia.Models.Stations;

namespace DranoLia.ViewModels.Stations
{
    public class StationsViewModel : BaseViewModel
    {
        private IStationsService stationsService;

        public ObservableCollection<Station> StationList { get; set; }
        public Command LoadItemsCommand { get; set; }

        public StationsViewModel()
        {
            stationsService = DependencyService.Get<IStationsService>(DependencyFetchTarget.GlobalInstance);

            StationList = new ObservableCollection<Station>();

            LoadItemsCommand = new Command(async () => await ExecuteLoadItemsCommand());
        }

        public async Task ExecuteLoadItemsCommand()
        {
            if (IsBusy)
            {
                return;
            }
            IsBusy = true;
            await App.ExecuteIfConnected(async () =>
            {
               
                    try
                    {
                        var item = await stationsService.GetTaskObjAsync();

                        // The list is cleared only after the fetch returns, so a request that
                        // throws keeps the previous stations. A null reply or null Station still
                        // empties the list, then throws into the catch.
                        StationList.Clear();
                        foreach (var stlist in item.Station)
                        {
                            StationList.Add(stlist);
                        }

                    }
                    catch
                    {

                    }
                    finally
                    {
                        IsBusy = false;
                    }
                });
            IsBusy = false;
        }
    }
}
