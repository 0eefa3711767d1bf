/*
 * Edits the car number of a pending redemption. The constructor fills the labels and entry from
 * the given item. Update_Clicked sends the change through PendingViewModel. The page closes when
 * the app sends "OnPendingUpdated", and it listens for that message only while it is visible.
 */
using DranoLia.ViewModels.OpportunityList.Pending;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DranoLia.Views.OpportunityList.Pending.EditPending
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EditPendingPage : ContentPage
    {
        PendingViewModel pendingViewModel;
        DranoLia.Models.OpportunityList.Pending.Datum item;
        public EditPendingPage(DranoLia.Models.OpportunityList.Pending.Datum item)
        {
            InitializeComponent();

            pendingViewModel = new PendingViewModel();
            this.item = item;
            giftLabel.Text = item.Gift;
            // Shows the date with a 12-hour clock and an AM/PM marker.
            giftDateLabel.Text = item.Date.ToString("dd MMM yyyy hh:mm tt");
            carNoEntry.Text = item.CarNo;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // The page does not close right after Update; it waits for this message from App, so
            // it closes only when that signal arrives.
            MessagingCenter.Subscribe<App>(this, "OnPendingUpdated", (sender) =>
            {

                Navigation.PopAsync();
         
            });
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            // Unsubscribing here keeps a hidden or reopened page from responding to a later
            // update.
            MessagingCenter.Unsubscribe<App>(this, "OnPendingUpdated");
        }
        
        private void Update_Clicked(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                // RedeemId is stored as a string in editItem, and spaces are removed from the car
                // number before the update command runs.
                pendingViewModel.editItem.redeemid = item.RedeemId.ToString();
                pendingViewModel.editItem.carNo = carNoEntry.Text.Replace(" ", "");
                pendingViewModel.UpdateItemCommand.Execute(null);
            });
        }

        private void CarNo_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        private async void BackIcon_Tapped(object sender, EventArgs e)
        {
            await Navigation.PopAsync();
        }
    }
}
