/*
 * Claims an opportunity gift for the logged-in member. The member ID, the gift's opportunity ID
 * and CarNo are posted through the rewards service, and the reply is stored in rewardsItem.
 * Callers set gift and CarNo, run SaveItemCommand, then read rewardsItem. An exception is turned
 * into a new RewardsItem whose Messages holds the exception text, so callers still get an object
 * to inspect.
 */
using System;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;
using DranoLia.Models.Rewards;
using DranoLia.Services.Rewards;
using DranoLia.Services.Settings;
using DranoLia.Models.OpportunityList;

namespace DranoLia.ViewModels.Rewards
{
    class RewardsViewModel : BaseViewModel
    {
        /// <summary>
        /// A plain auto-property: replacing it raises no change notification. Read it after the
        /// save completes rather than relying on a binding update.
        /// </summary>
        public RewardsItem rewardsItem { get; set; } 
        public Opportunitygift gift { get; set; }
        /// <summary>
        /// Public field sent as "carNo". It defaults to empty and is not validated before sending.
        /// </summary>
        public string CarNo = string.Empty; 
        public Command SaveItemCommand { get; set; }

        private IRewardsService rewardsService;
        private ISettingService settingService;

        public RewardsViewModel()
        {
            settingService = DependencyService.Get<ISettingService>(DependencyFetchTarget.GlobalInstance);
            rewardsService = DependencyService.Get<IRewardsService>(DependencyFetchTarget.GlobalInstance);

            rewardsItem = new RewardsItem();
            gift = new Opportunitygift();

            SaveItemCommand = new Command(async () => await ExecuteSaveItemCommand());
        }
        public async Task ExecuteSaveItemCommand()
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
                        var param = new JObject();
                        param.Add("MemberID", settingService.LoginUserID);
                        // The opportunity ID comes from gift, which starts as a new empty
                        // Opportunitygift until the caller assigns one.
                        param.Add("opportunityID", gift.OpportunityId);
                        param.Add("carNo", CarNo);

                        // Overwritten with whatever the service returns, which may be null.
                        rewardsItem = await rewardsService.PostTaskObjAsync(param);
                    }
                    catch (Exception ex)
                    {
                        // Keeps the failure text readable through rewardsItem.Messages for the
                        // caller.
                        rewardsItem = new RewardsItem { Messages = ex.Message };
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
