/*
 * Loads the logged-in member's transaction history for one date and switches between an
 * empty-state view and a list view. Unlike the redeem history model, the visibility flags here
 * belong to each instance. The constructor does not start the load; LoadItemsCommand must be run.
 * Only a success status fills HistoryList and shows the list. A non-success status restores the
 * empty-state flags.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;
using Newtonsoft.Json.Linq;
using DranoLia.Services.Settings;
using DranoLia.Services.TransactionHistory;
using DranoLia.Models.TransactionHistory;

namespace DranoLia.ViewModels.TransactionHistory
{
    public class HistoryViewModel : BaseViewModel
    {
        private IHistoryService historyService;
        private ISettingService settingService;

        public ObservableCollection<THistory> HistoryList { get; set; }
        public Command LoadItemsCommand { get; set; }

        private bool isvisible;
        public bool IsVisible
        {
            get => isvisible;
            set => SetProperty(ref isvisible, value);
        }
        private bool listvisible;
        public bool ListVisible
        {
            get => listvisible;
            set => SetProperty(ref listvisible, value);
        }
        /// <summary>
        /// Fixed at construction as year-month-day. Every load from this instance queries that same
        /// date.
        /// </summary>
        public string Datetime = DateTime.Now.ToString("yyyy-MM-dd");
        public HistoryViewModel()
        {
            settingService = DependencyService.Get<ISettingService>(DependencyFetchTarget.GlobalInstance);

            historyService = DependencyService.Get<IHistoryService>(DependencyFetchTarget.GlobalInstance);

            HistoryList = new ObservableCollection<THistory>();

            LoadItemsCommand = new Command(async () => await ExecuteLoadItemsCommand());

            // The empty state shows until a successful load switches the flags.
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
                        HistoryList.Clear();
                        var param = new JObject();
                        param.Add("MemberID", settingService.LoginUserID);
                        param.Add("Date", Datetime);


                        HistoryItem history = await historyService.PostTaskObjAsync(param);
                        // A null reply throws here. The catch does not touch the flags, so after
                        // an earlier success ListVisible can stay true over an empty list.
                        if (history.Status == (int)Enumerations.Status.Success)
                        {
                            foreach (var item in history.Data)
                            {
                                HistoryList.Add(item);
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

                    }
                    finally
                    {
                        IsBusy = false;
                    }
                }); IsBusy = false;
        }
    }
}
