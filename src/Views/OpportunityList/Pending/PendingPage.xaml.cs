/*
 * Lists pending redemptions and reloads them when the page appears or when the app sends
 * "OnPendingRefresh". Tapping an item opens the edit page only for items whose RedeemType is
 * false.
 */
using DranoLia.ViewModels.OpportunityList.Pending;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DranoLia.Views.OpportunityList.Pending
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PendingPage : ContentPage
    {
       
        PendingViewModel pendingViewModel;
        public PendingPage()
        {
            InitializeComponent();
            BindingContext = pendingViewModel = new PendingViewModel();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // The subscription lasts only while the page is visible, because OnDisappearing
            // removes it. This lets other code trigger a reload, for example after an edit.
            MessagingCenter.Subscribe<App>(this, "OnPendingRefresh", (sender) =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {

                    pendingViewModel.LoadItemsCommand.Execute(null);
                });
            });

            Device.BeginInvokeOnMainThread(() =>
            {

                pendingViewModel.LoadItemsCommand.Execute(null);
            });

        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            MessagingCenter.Unsubscribe<App>(this, "OnPendingRefresh");
        }

        private async void BackIcon_Tapped(object sender, EventArgs e)
        {
            await Navigation.PopAsync();
        }

    

        private async void PendingListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {

            var item = e.SelectedItem as DranoLia.Models.OpportunityList.Pending.Datum;
            if (item == null)
                return;

            // Items with RedeemType true cannot be edited. The selection is still cleared, so
            // tapping them does nothing visible.
            if (item.RedeemType == false)
                await Navigation.PushAsync(new EditPending.EditPendingPage(item));

            historyListView.SelectedItem = null;
        }
    }
}
