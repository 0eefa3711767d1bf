/*
 * Shows prices for a keyword chosen in a picker, with a reload button and a time and date stamp.
 * Appearing or tapping reload runs LoadKeywordsCommand, which waits for the view model's keywords,
 * selects the first picker entry and re-enables reload. Any change of picker index then runs the
 * view model's price load.
 */
using System;
using System.Threading.Tasks;
using DranoLia.Utils;
using DranoLia.ViewModels.Price;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DranoLia.Views.Price
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PricePage : ContentPage
    {
        PriceViewModel priceViewModel;

        public Command LoadKeywordsCommand { get; set; }

        public PricePage()
        {
            InitializeComponent();

            BindingContext = this.priceViewModel = new PriceViewModel();

            LoadKeywordsCommand = new Command(async () => await ExecuteLoadKeywordsCommand());
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            Device.BeginInvokeOnMainThread(() =>
            {
                this.LoadKeywordsCommand.Execute(null);
            });

            timeLabel.Text = DateTime.Now.ToString("h:mm tt");
            dateLabel.Text = DateTime.Now.ToString("dd MMMM yyyy");
        }

        protected override void OnDisappearing() => base.OnDisappearing();

        private async Task ExecuteLoadKeywordsCommand()
        {
            await this.priceViewModel.ExecuteLoadKeywordsCommand();

            // Selecting index 0 raises SelectedIndexChanged when the index actually changes, and
            // that event triggers the price load.
            picker.SelectedIndex = 0;
            reload.IsEnabled = true;
        }

        private void BackIcon_Tapped(object sender, EventArgs e) => Navigation.PopAsync();

        private void Picker_SelectedIndexChanged(object sender, EventArgs e) => priceViewModel.LoadPricesCommand.Execute(null);

        private void Reload_Tapped(object sender, EventArgs e)
        {
            // Stays disabled until ExecuteLoadKeywordsCommand completes, so a reload cannot start
            // while one is still running.
            reload.IsEnabled = false;

            Device.BeginInvokeOnMainThread(() =>
            {
                this.LoadKeywordsCommand.Execute(null);
            });

            // Stamps the time of the tap or appearance, not the time the loading finishes.
            timeLabel.Text = DateTime.Now.ToString("h:mm tt");
            dateLabel.Text = DateTime.Now.ToString("dd MMMM yyyy");
        }
    }
}
