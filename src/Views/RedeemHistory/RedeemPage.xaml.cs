/*
 * Lists redeem history. It loads once on construction and again for each date the user picks,
 * passing that date to the view model as yyyy-MM-dd text before reloading.
 */
using DranoLia.ViewModels.RedeemHistory;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DranoLia.Views.RedeemHistory
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RedeemPage : ContentView
    {
        RedeemHistoryViewModel redeemHistoryViewModel;
        public RedeemPage()
        {
            InitializeComponent();

            this.BindingContext = redeemHistoryViewModel = new RedeemHistoryViewModel();

            Device.BeginInvokeOnMainThread(() =>
            {
                redeemHistoryViewModel.LoadItemsCommand.Execute(null);

            });
        }

        private void DatePicker_DateSelected(object sender, DateChangedEventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    // Set before the reload so the load uses the newly picked date; any exception
                    // from either step is swallowed.
                    redeemHistoryViewModel.Datetime = e.NewDate.ToString("yyyy-MM-dd");
                    redeemHistoryViewModel.LoadItemsCommand.Execute(null);
                }
                catch (Exception)
                {
                }

            });
        }

        private void HistoryListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {

        }
    }
}
