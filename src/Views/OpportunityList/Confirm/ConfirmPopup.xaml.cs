/*
 * A confirmation popup for redeeming an Opportunitygift that shows its star cost and validity
 * period and then takes one of two paths. If RedeemType is false, it replaces itself with a
 * RedeemPopup that asks for a car number. Otherwise it saves the redemption through
 * RewardsViewModel and replaces itself with a success popup or a warning message. A flag blocks
 * repeated taps while a path is running.
 */
using DranoLia.Models.OpportunityList;
using DranoLia.ViewModels.Rewards;
using DranoLia.Views.OpportunityList.Redeem;
using DranoLia.Views.OpportunityList.Success;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DranoLia.Views.OpportunityList.Confirm
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConfirmPopup : PopupPage
    {
        Opportunitygift item;
        long stars;
        RewardsViewModel rewardsViewModel;

        /// <summary>
        /// Set at the start of Button_Clicked and cleared on every branch, so a second tap during
        /// the awaited navigation or save returns at once.
        /// </summary>
        bool DisableMultiClick = false;
        public ConfirmPopup(Opportunitygift item, long stars)
        {
            InitializeComponent();

            this.item = item;
            this.stars = stars;
            DateTime today = DateTime.Now;
            String dateToday = today.ToString("dd MMMM yyyy");
            // ValidDate is read as a number of months. For example, a value of 3 makes the end
            // date three months after today's date.
            DateTime validUntil = today.AddMonths(Convert.ToInt32(item.ValidDate));
            String endDate = validUntil.ToString("dd MMMM yyyy");
            rewardsViewModel = new RewardsViewModel();
            confirmLabel.Text = "Redeemed with " + item.StarForGift.ToString() + " Stars";

            dateLabel.Text = "Valid from " + dateToday + " to " + endDate;
        }
        private async void Button_Clicked(object sender, EventArgs e)
        {

            if (DisableMultiClick == true)
            {
                return;
            }
            DisableMultiClick = true;

            // When RedeemType is false, no save happens here. The star balance is passed on to
            // RedeemPopup, which collects the car number and does the save.
            if (item.RedeemType == false)
            {
                await PopupNavigation.Instance.PopAsync();
                await PopupNavigation.Instance.PushAsync(new RedeemPopup(item, stars));
                DisableMultiClick = false;
            }
            else
            {
                rewardsViewModel.gift = item;
  

                await rewardsViewModel.ExecuteSaveItemCommand();

                // The status is compared with the Success enumeration value. Any other value shows
                // the server's message in a warning popup.
                if (rewardsViewModel.rewardsItem.Status == (int)Enumerations.Status.Success)
                {
                    await PopupNavigation.Instance.PopAsync();
                    await PopupNavigation.Instance.PushAsync(new SuccessPopup(item));
                    DisableMultiClick = false;
                }
                else
                {
                    await PopupNavigation.Instance.PopAsync();
                    await PopupNavigation.Instance.PushAsync(new Main.MessagePopup.MessagePopup(rewardsViewModel.rewardsItem.Messages, "Warning"));
                    DisableMultiClick = false;
                }
                DisableMultiClick = false;
            }

        }

        private void BackIcon_Tapped(object sender, EventArgs e)
        {
            PopupNavigation.Instance.PopAsync();
        }
    }
}
