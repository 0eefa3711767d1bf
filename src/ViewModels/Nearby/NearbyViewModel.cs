/*
 * Loads a list of nearby results and one detailed result from the nearby service for binding.
 * ExecuteLoadItemsCommand, also reachable through LoadItemsCommand, refills resultList and then
 * StationsCount. ExecuteNearByDetail stores a single result in detailresult. Both methods share
 * the inherited IsBusy flag, so a call made while the other is running returns at once without
 * doing anything.
 */
using DranoLia.Models.Nearby;
using DranoLia.Services.Nearby;
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace DranoLia.ViewModels.Nearby
{
    public class NearbyViewModel : BaseViewModel
    {
        private INearbyService NearbyService;

        public ObservableCollection<Result> resultList { get; set; }
        /// <summary>
        /// Starts as an empty Result and is replaced on each ExecuteNearByDetail call, or set to
        /// null when the service returns nothing. It is a plain auto-property that SetProperty
        /// never touches, so callers read it once the await has completed.
        /// </summary>
        public Result detailresult { get; set; }
        public Command LoadItemsCommand { get; set; }
        private int stationsCount;
        public int StationsCount
        {
            get { return stationsCount; }
            set { SetProperty(ref stationsCount, value); }
        }


        public NearbyViewModel()
        {
            NearbyService = DependencyService.Get<INearbyService>();
            resultList = new ObservableCollection<Result>();
            detailresult = new Result();
            LoadItemsCommand = new Command(async () => await ExecuteLoadItemsCommand());
        }

        public async Task ExecuteLoadItemsCommand()
        {
            if (IsBusy)
                return;

            IsBusy = true;
            // Cleared before the connectivity wrapper runs, so the list is empty if the delegate
            // does not run or if the fetch throws.
            resultList.Clear();

            await App.ExecuteIfConnected(async () =>
            {
                try
                {
                    NearbyItem obj = await NearbyService.GetTaskObjAsync();
                    foreach (var item in obj.Results)
                    {
                        resultList.Add(item);
                    }
                    // Set only after every result has been added, so an exception during the fetch
                    // leaves the previous count in place.
                    StationsCount = resultList.Count;
                }
                catch (Exception ex)
                {
                    Debug.WriteLine(ex);
                }
                finally
                {
                    IsBusy = false;
                }
            });
            // Clears IsBusy even when the delegate, and so its finally block, never runs, so the
            // guard cannot stay set.
            IsBusy = false;
        }


        public async Task ExecuteNearByDetail(string placeid)
        {
            if (IsBusy)
                return;

            IsBusy = true;

            await App.ExecuteIfConnected(async () =>
            {
                try
                {
                    NearbyItem mItem = await NearbyService.GetDetailedNearBy(placeid);
                    if (mItem != null)
                    {
                        detailresult = mItem.Result;
                    }
                    else
                    {
                        detailresult = null;
                    }
                }
                catch (Exception ex)
                {
                    Debug.WriteLine(ex);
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
