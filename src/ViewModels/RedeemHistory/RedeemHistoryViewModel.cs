/*
 * Loads the logged-in member's redeem history for one date and switches between an empty-state
 * view and a list view. The constructor creates LoadItemsCommand and fires it at once. The service
 * reply fills RedeemHistoryList only on a success status. Any other status or an exception sets
 * IsVisible true and ListVisible false. The two flags are backed by static fields, so every
 * instance of this view model shares them.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;
using Newtonsoft.Json.Linq;
using DranoLia.Services.Settings;
using DranoLia.Services.RedeemHistory;
using DranoLia.Models.RedeemHistory;

namespace DranoLia.ViewModels.RedeemHistory
{
    class RedeemHistoryViewModel : BaseViewModel
    {
        
        public ObservableCollection<History> RedeemHistoryList { get; set; }
        public Command LoadItemsCommand { get; set; }

        private ISettingService settingService;
        private IRedeemHistoryService redeemHistoryService;

        /// <summary>
        /// Static backing fields mean every instance shares these values. Change notifications are
        /// raised only by the instance whose setter ran.
        /// </summary>
        public static bool isvisible;
        public static bool listvisible;
        public bool IsVisible 
        {
            get =>isvisible; 
            set =>SetProperty(ref isvisible,value);
        }
        public bool ListVisible
        { 
            get =>listvisible; 
            set =>SetProperty(ref listvisible,value); 
        }
        /// <summary>
        /// Formatted once at construction as year-month-day. A view model kept alive past midnight
        /// keeps querying its creation date.
        /// </summary>
        public string Datetime = DateTime.Now.ToString("yyyy-MM-dd");
        public RedeemHistoryViewModel()
        {
            settingService = DependencyService.Get<ISettingService>(DependencyFetchTarget.GlobalInstance);

            redeemHistoryService = DependencyService.Get<IRedeemHistoryService>(DependencyFetchTarget.GlobalInstance);

            RedeemHistoryList = new ObservableCollection<History>();

            LoadItemsCommand = new Command(async () => await ExecuteLoadItemsCommand());

            // Execute starts the async load without awaiting it. The two flag assignments below
            // run as soon as the load first yields.
            LoadItemsCommand.Execute(null);

            IsVisible = true;
            ListVisible = false;
        }

        async Task ExecuteLoadItemsCommand()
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
                        // Cleared before the request, so a failed or non-success call leaves the
                        // list empty.
                        RedeemHistoryList.Clear();
                        var param = new JObject();
                        param.Add("MemberID", settingService.LoginUserID);
                        param.Add("Date", Datetime);


                        RedeemHistoryItem history = await redeemHistoryService.PostTaskObjAsync(param);
                        // Only the success status fills and shows the list. Any other status takes
                        // the empty-state branch. A null reply throws here and lands in the catch,
                        // which sets the same flags.
                        if (history.Status == (int)Enumerations.Status.Success)
                        {
                            foreach (var item in history.Data)
                            {
                                RedeemHistoryList.Add(item);
                            }
                            IsVisible = false;
                            ListVisible = true;
                        }
                        else
                        {
                            IsVisible = true;
                            ListVisible = false;
                        }
                    }
                    catch
                    {
                        IsVisible = true;
                        ListVisible = false;
                    }
                    finally
                    {
                        IsBusy = false;
                    }
                }); IsBusy = false;
        }
    }
}
