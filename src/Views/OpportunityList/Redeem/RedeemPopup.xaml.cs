/*
 * Collects a car number for a gift redemption and saves it through RewardsViewModel. The result is
 * either a success popup that replaces this one or a warning popup that appears on top of it. The
 * gift and star balance come from ConfirmPopup. The two entries' focus handlers rearrange the grid
 * so that the input area fills the popup while typing. A flag blocks repeated taps until the save
 * result has been handled.
 */
using DranoLia.Models.OpportunityList;
using DranoLia.ViewModels.Rewards;
using DranoLia.Views.OpportunityList.Success;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DranoLia.Views.OpportunityList.Redeem
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RedeemPopup : PopupPage
    {
        RewardsViewModel rewardsViewModel;

        bool DisableMultiClick = false;
        public RedeemPopup(Opportunitygift item,long stars)
        {
            InitializeComponent();
          
            starLabel.Text = stars.ToString();
            giftLabel.Text = item.Gift;

            rewardsViewModel = new RewardsViewModel();
      
            rewardsViewModel.gift = item;
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();

           
        }
        private void Button_Clicked(object sender, EventArgs e)
        {
            try
            {

                if (DisableMultiClick == true)
                {
                    return;
                }
                DisableMultiClick = true;
                // The two entry texts are joined with a slash and spaces are removed. For example,
                // "AB 12" and "34" become "AB12/34".
                string carNo = firstEntry.Text.ToString() + "/" + secondEntry.Text.ToString();

                rewardsViewModel.CarNo = carNo.Replace(" ", "");
        
                // The save and the navigation run inside this queued action. This means the click
                // handler returns before the save finishes, and DisableMultiClick is reset only
                // inside the action.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await rewardsViewModel.ExecuteSaveItemCommand();


                    long Status = rewardsViewModel.rewardsItem.Status;
                    string Message = rewardsViewModel.rewardsItem.Messages;

                    if (Status == (int)Enumerations.Status.Success)
                    {

                        await PopupNavigation.Instance.PopAsync();
                        await PopupNavigation.Instance.PushAsync(new SuccessPopup(rewardsViewModel.gift));
                        DisableMultiClick = false;
                    }
                    else
                    {

                        // On failure this popup is not removed; the warning appears on top of it,
                        // so the user can correct the car number and try again.
                        await PopupNavigation.Instance.PushAsync(new Main.MessagePopup.MessagePopup(Message, "Warning"));
                        DisableMultiClick = false;
                    }


                });
            }
            catch (Exception ex)
            {
                DisableMultiClick = false;
                DisplayAlert("Sorry", "Please Fill Car Number", "OK");
            }
        
       

        }
       
        private void BackIcon_Tapped(object sender, EventArgs e)
        {
            PopupNavigation.Instance.PopAsync();
        }

        /// <summary>
        /// Hides the balance and redeem labels and gives all the height to the middle row (star
        /// weights 0, 100, 0). This keeps the entries in view while the keyboard is open.
        /// </summary>
        private void Entry_Focused(object sender, FocusEventArgs e)
        {
            balanceLabel.IsVisible = false;
            redeemLabel.IsVisible = false;
            contentLayout.RowDefinitions.Clear();
            contentLayout.RowDefinitions = new RowDefinitionCollection
            {
             new RowDefinition { Height = new GridLength(0, GridUnitType.Star) },
           new RowDefinition { Height = new GridLength(100,GridUnitType.Star) }
  ,
                 new RowDefinition { Height = new GridLength(0, GridUnitType.Star) }
            };
        }

        /// <summary>
        /// Shows the labels again and brings back the star weights 75, 15, 10, meaning 75%, 15% and
        /// 10% of the grid height.
        /// </summary>
        private void Entry_Unfocused(object sender, FocusEventArgs e)
        {
            balanceLabel.IsVisible = true;
            redeemLabel.IsVisible = true;
            contentLayout.RowDefinitions.Clear();
            contentLayout.RowDefinitions = new RowDefinitionCollection
            {
             new RowDefinition { Height = new GridLength(75, GridUnitType.Star) },
           new RowDefinition { Height = new GridLength(15,GridUnitType.Star) }
  ,
                 new RowDefinition { Height = new GridLength(10, GridUnitType.Star) }
            };
        }
    }
}
