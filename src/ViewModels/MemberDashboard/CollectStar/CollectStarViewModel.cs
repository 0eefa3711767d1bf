/*
 * Redeems a star code for the logged-in member. The command posts the member ID and the
 * space-stripped code to the collect-star service. It then pushes a StarCollectedMessagePage onto
 * the navigation stack passed in at construction. That page gets Message, which holds either a
 * fixed success text or the server's own message text. IsBusy guards against re-entry, so a second
 * trigger while a request is in flight returns at once.
 */
using DranoLia.Models.MemberDashboard;
using DranoLia.Services.MemberDashboard.CollectStar;
using DranoLia.Services.Settings;
using DranoLia.Views.MemberDashboard.StarCollectedMessage;
using Newtonsoft.Json.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace DranoLia.ViewModels.MemberDashboard.CollectStar
{
    class CollectStarViewModel : BaseViewModel
    {

        private ICollectStarService collectStarService;
        private ISettingService settingService;   

        public Command RedeemVoucherCommand;
        private RedeemItem redeemItem;

        private INavigation Navigation;

        private string message = string.Empty;
        public string Message
        {
            get => message;
            set => SetProperty(ref message, value);       
        }

        /// <summary>
        /// This is a public field, not a property, so writes to it raise no change notification.
        /// The redeem step overwrites it with its space-free form.
        /// </summary>
        public string code = string.Empty;

        public Command OpenOtherPageCommand { get; }

        public CollectStarViewModel(INavigation MainPageNav)
        {
           
            collectStarService = DependencyService.Get<ICollectStarService>();
            settingService = DependencyService.Get<ISettingService>();
            redeemItem = new RedeemItem();
            RedeemVoucherCommand = new Command(async () => await ExecuteRedeemVoucher());
            Navigation = MainPageNav;

        }
        public async Task ExecuteRedeemVoucher()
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
                    JObject jsonValuesObj = new JObject
                    {
                        { "MemberID", settingService.LoginUserID },

                    };
                    // Removes every space, not only those at the ends, so "AB 12 C" is sent as
                    // "AB12C". Trim afterwards strips only other edge whitespace, such as tabs or
                    // newlines.
                    code = code.Replace(" ", string.Empty);
                    jsonValuesObj.Add("Redeemcode", code.Trim());



                    redeemItem = await collectStarService.PostTaskObjAsync(jsonValuesObj);
                    if (redeemItem.Status == (int)Enumerations.Status.Success)
                    {
                        Message = "This code is successfully collected !"; 
                        await Task.Delay(1000);
                        await Navigation.PushAsync(new StarCollectedMessagePage(Message));
                    }
                    else
                    {
                        Message = redeemItem.Messages;
                        await Navigation.PushAsync(new StarCollectedMessagePage(Message));
                    }

                }
                catch (System.Exception)
                {

                }
                finally
                {
                    IsBusy = false;
                }

            });
            // Released again here because the inner finally only runs if the callback runs.
            // Without this, a skipped callback would leave IsBusy true and every later redeem
            // would return immediately.
            IsBusy = false;

        }
    }
}
