/*
 * Page offering two ways to collect stars: open the scanner page or open CollectStarPage. Each
 * push is guarded against double taps by its own flag. The page pops itself when the App-wide
 * "OnCollectedAndCancel" message arrives; StarCollectedMessagePage sends that message in reply to
 * "OnCollected".
 */
using DranoLia.ViewModels.MemberDashboard.CollectStar;
using DranoLia.Views.MemberDashboard.QRScanner;
using DranoLia.Views.MemberDashboard.StarCollectedMessage;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZXing;
using ZXing.Mobile;

namespace DranoLia.Views.MemberDashboard.QR_or_Voucher
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class QR_Read_Page : ContentPage
    {
        CollectStarViewModel collectStarViewModel;
        bool DisableMultiClickScan;
        private bool DisableMultiClick = false;

        public QR_Read_Page()
        {
            InitializeComponent();
            this.collectStarViewModel = new CollectStarViewModel(Navigation);

            // The App is the registered subscriber and any sender is accepted. PopAsync is not
            // awaited, so the handler returns before the pop finishes.
            MessagingCenter.Subscribe<App>(Application.Current as App, "OnCollectedAndCancel", (sender) =>
            {
                Navigation.PopAsync();
            }, null);
        }


        private async void BackIcon_Tapped(object sender, EventArgs e)
        {
            await Navigation.PopAsync();
        }

        async void QR_Clicked(System.Object sender, System.EventArgs e)
        {
            try
            {
                // The flag is set before the await and cleared after it. The catch also clears it,
                // so a failed push does not block later scan taps.
                if (DisableMultiClickScan) return;
                DisableMultiClickScan = true;
                await Navigation.PushAsync(new ScannerPage());
                DisableMultiClickScan = false;
            }
            catch (Exception)
            {
                DisableMultiClickScan = false;
            }
        }

        async void Button_Clicked(System.Object sender, System.EventArgs e)
        {
            // Same guard pattern as QR_Clicked, but without a catch around the push.
            if (DisableMultiClick) return;
            DisableMultiClick = true;
            await Navigation.PushAsync(new DranoLia.Views.MemberDashboard.CollectStar.CollectStarPage());
            DisableMultiClick = false;
        }
    }
}
