/*
 * Loads the opportunity records for the logged-in member and the gifts of the first record.
 * ExecuteLoadItemsCommand posts the member ID and keeps the whole response in opportunityItem. It
 * copies the Data entries to dataList and the first entry's Opportunitygift entries to giftList.
 * Unlike the other loaders, it calls the service directly with no connectivity wrapper and guards
 * against reentry with IsBusy.
 */
using DranoLia.Models.OpportunityList;
using DranoLia.Services.Settings;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace DranoLia.ViewModels.OpportunityList
{
    public class OpportunityViewModel : BaseViewModel
    {
        Services.OpportunityList.IOpportunityService opportunityService;
        ISettingService settingService;
        public OpportunityItem opportunityItem { get; set; }
        public ObservableCollection<Datum> dataList { get; set; }
        public ObservableCollection<Opportunitygift> giftList { get; set; }
        public Command LoadItemsCommand { get; set; }

        public OpportunityViewModel()
        {
            settingService = DependencyService.Get<ISettingService>();
            opportunityService = DependencyService.Get<Services.OpportunityList.IOpportunityService>();
            opportunityItem = new OpportunityItem();
            dataList = new ObservableCollection<Datum>();
            giftList = new ObservableCollection<Opportunitygift>();
            LoadItemsCommand = new Command(async () => await ExecuteLoadItemsCommand());
        }

        public async Task ExecuteLoadItemsCommand()
        {
            if (IsBusy)
                return;

            IsBusy = true;

            try
            {
                // Both lists are cleared first, so an empty or failed response leaves them empty.
                dataList.Clear();
                giftList.Clear();
                JObject jObject = new JObject();
                jObject.Add("MemberID", settingService.LoginUserID);
                opportunityItem = await opportunityService.PostTaskObjAsync(jObject);

                // Null Data and zero-length Data both skip the copy. For example, three Datum
                // entries fill dataList with three items, while giftList gets only the gifts of
                // dataList[0].
                if (opportunityItem.Data != null && opportunityItem.Data.Length != 0)
                {
                    foreach (var item in opportunityItem.Data)
                    {
                        dataList.Add(item);
                    }

                    foreach (var itemgift in dataList[0].Opportunitygift)
                    {
                        giftList.Add(itemgift);
                    }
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
        }
    }
}
