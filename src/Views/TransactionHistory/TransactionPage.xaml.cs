/*
 * Shows transaction history through HistoryViewModel and reloads it whenever the page appears or a
 * date is picked. The date handler writes the chosen date into the view model's Datetime before it
 * runs the same load command, so the reload uses the new date.
 */
using DranoLia.ViewModels.TransactionHistory;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DranoLia.Views.TransactionHistory
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TransactionPage : ContentPage
	{
        HistoryViewModel historyViewModel;
        public TransactionPage()
		{
			InitializeComponent();
            BindingContext = historyViewModel = new HistoryViewModel();
		}
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The load command is queued on the main thread instead of running inline in
            // OnAppearing.
            Device.BeginInvokeOnMainThread(() =>
            {
                historyViewModel.LoadItemsCommand.Execute(null);

            });

        }
        private void Button_Clicked(object sender, System.EventArgs e)
        {
            
        }

      

        private void DrawerOpen_Clicked(object sender, System.EventArgs e)
        {
            if (!Shell.Current.FlyoutIsPresented)
            {
                Shell.Current.FlyoutIsPresented = true;
            }
        }

        private void DatePicker_DateSelected(object sender, DateChangedEventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    // The date is stored as text: a four-digit year, two-digit month and two-digit
                    // day joined by hyphens. Any exception from setting it or from loading is
                    // caught and ignored.
                    historyViewModel.Datetime = e.NewDate.ToString("yyyy-MM-dd");
                    historyViewModel.LoadItemsCommand.Execute(null);
                }
                catch (System.Exception ex)
                {
                   
                }
            });
        }

        private void HistoryListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {

        }
    }
}
