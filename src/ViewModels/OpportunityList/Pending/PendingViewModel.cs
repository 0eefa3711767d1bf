/*
 * Lists the member's pending records and sends an update for one of them. ExecuteLoadItemsCommand
 * posts the member ID, fills dataList and sets ListCount and the visibility flags.
 * ExecuteUpdateItemCommand posts the member ID with the redeemid and carNo held in editItem and
 * shows a result popup. On success it also broadcasts messages through MessagingCenter. Both
 * methods share the inherited IsBusy flag, so one cannot start while the other is running.
 */
using DranoLia.Models.OpportunityList.Pending;
using DranoLia.Services.OpportunityList.Pending;
using DranoLia.Services.Settings;
using DranoLia.Views.Main.MessagePopup;
using Newtonsoft.Json.Linq;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace DranoLia.ViewModels.OpportunityList.Pending
{
    class PendingViewModel:BaseViewModel
    {
        IPendingService pendingService;
        ISettingService settingService;

        public PendingItem pendingItem { get; set; }
        public PendingItem updateItem { get; set; }
        /// <summary>
        /// The caller fills redeemid and carNo here before invoking UpdateItemCommand; the update
        /// reads only these two fields.
        /// </summary>
        public UpdateItem editItem { get; set; }
        public ObservableCollection<Datum> dataList { get; set; }
        public Command LoadItemsCommand { get; set; }
        public Command UpdateItemCommand { get; set; }

        int listCount;
        bool isvisible,listvisible;
        string msg = string.Empty;
        bool isvisiblePendingCount;

        public PendingViewModel()
        {
            settingService = DependencyService.Get<ISettingService>();
            pendingService = DependencyService.Get<IPendingService>();
            pendingItem = new PendingItem();
            editItem = new UpdateItem();
            dataList = new ObservableCollection<Datum>();
            LoadItemsCommand = new Command(async () => await ExecuteLoadItemsCommand());
            UpdateItemCommand = new Command(async () => await ExecuteUpdateItemCommand());
            // Sets the empty-list message before any load. The visibility flags stay false until
            // the first load completes.
            MSG = "There is no pending record !";
        }

        public int ListCount
        {
            get => listCount;
            set => SetProperty(ref listCount, value);
        }

        public bool IsVisible
        {
            get => isvisible;
            set => SetProperty(ref isvisible, value);
        }

        public bool ListVisible
        {
            get => listvisible;
            set => SetProperty(ref listvisible, value);
        }

        public string MSG
        {
            get => msg;
            set => SetProperty(ref msg, value);
        }

        public bool IsVisiblePendingCount
        {
            get => isvisiblePendingCount;
            set => SetProperty(ref isvisiblePendingCount, value);
        }

        public async Task ExecuteLoadItemsCommand()
        {
            if (IsBusy)
                return;

            IsBusy = true;

            await App.ExecuteIfConnected(async () =>
             {
                 try
                 {
                     dataList.Clear();
                     JObject jObject = new JObject();
                     jObject.Add("MemberID", settingService.LoginUserID);
                     pendingItem = await pendingService.PostTaskObjAsync(jObject);

                     // A null response leaves ListCount and every flag as they were, with dataList
                     // already cleared.
                     if (pendingItem != null)
                     {
                         if (pendingItem.Data.Length != 0)
                         {


                             foreach (var item in pendingItem.Data)
                             {
                                 dataList.Add(item);
                             }

                             // ListCount matches the number of items added. For example, two
                             // pending records give a count of 2 and show the list instead of the
                             // message.
                             ListCount = dataList.Count;
                             IsVisiblePendingCount = true;
                             IsVisible = false;
                             ListVisible = true;
                         }
                         else
                         {
                             // An empty Data array resets the count to zero, hides the count badge
                             // and shows the message again.
                             ListCount = 0;
                             IsVisiblePendingCount = false;
                             IsVisible = true;
                             ListVisible = false;
                             MSG = "There is no pending record !";
                         }

                     }
                 }
                 catch (Exception ex)
                 {
                     System.Diagnostics.Debug.WriteLine(ex);
                 }
                 finally
                 {
                     IsBusy = false;
                 }
             });

            IsBusy = false;
        }

        public async Task ExecuteUpdateItemCommand()
        {
            if (IsBusy)
                return;

            IsBusy = true;

            await App.ExecuteIfConnected(async () =>
            {

                try
                {
                    JObject jObject = new JObject();
                    jObject.Add("MemberID", settingService.LoginUserID);
                    jObject.Add("redeemid", editItem.redeemid);
                    jObject.Add("carNo", editItem.carNo);
                    updateItem = await pendingService.UpdateItem(jObject);

                    if (updateItem != null)
                    {
                        // Success means Status equals the integer value of
                        // Enumerations.Status.Success; any other value shows the failure popup.
                        if (updateItem.Status == (int)Enumerations.Status.Success)
                        {
                            // OnPendingRefresh is broadcast before the popup is pushed, and
                            // OnPendingUpdated only after the push completes. Both use the current
                            // App as sender, so subscribers must register with App as the sender
                            // type.
                            MessagingCenter.Send((App)Xamarin.Forms.Application.Current, "OnPendingRefresh");
                            await PopupNavigation.Instance.PushAsync(new MessagePopup("Success", "Success"));
                            MessagingCenter.Send((App)Xamarin.Forms.Application.Current, "OnPendingUpdated");
                        }
                        else
                        {
                            await PopupNavigation.Instance.PushAsync(new MessagePopup("Fail!", "Fail!"));
                        }
                    }

                }
                catch (Exception ex)
                {
                    System.Diagnostics.Debug.WriteLine(ex);
                    // An exception from the request or from the messages shows the same failure
                    // popup as a non-success status. A null response shows no popup at all.
                    await PopupNavigation.Instance.PushAsync(new MessagePopup("Fail!", "Fail!"));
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
