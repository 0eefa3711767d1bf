/*
 * Scans QR codes from a camera view laid out in XAML and passes each code to CollectStarViewModel
 * to redeem a voucher. Scanning starts at construction and stops on each result and when the page
 * disappears; OnAppearing turns it back on. A looping animation moves a line up and down over the
 * scan area while the page is shown.
 */
using ZXing;

using Xamarin.Forms;
using System;
using DranoLia.ViewModels.MemberDashboard.CollectStar;
using Xamarin.Forms.Xaml;

namespace DranoLia.Views.MemberDashboard.QRScanner
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ScannerPage : ContentPage
	{
        private CollectStarViewModel collectStarViewModel;

        public ScannerPage ()
		{
			InitializeComponent ();

            collectStarViewModel = new CollectStarViewModel(Navigation);
            scanner.IsScanning = true;
            scanner.IsAnalyzing = true;
            scanner.AutoFocus();

            // Waits 2000 ms between continuous scans.
            scanner.Options = new ZXing.Mobile.MobileBarcodeScanningOptions
            {
                DelayBetweenContinuousScans = 2000,
            };


            scanner.OnScanResult += Scanner_OnScanResult;

            Device.BeginInvokeOnMainThread(() =>
            {
                var animation = new Animation();
                // Over 4000 ms at 16 ms per step, the line moves from 0 to 240 in the first half
                // and back to 0 in the second. The finished callback returns true, so the
                // animation repeats until it is aborted by name.
                var animationUp = new Animation(v => line.TranslationY = v, 0, 240, Easing.Linear);
                var animationAnchor = new Animation(v => line.AnchorY = v, 0, 240);
                var animationDown = new Animation(v => line.TranslationY = v, 240, 0, Easing.Linear);
                animation.Add(0, 0.5, animationUp);
                animation.Add(0, 1, animationAnchor);
                animation.Add(0.5, 1, animationDown);
                animation.Commit(this, "ScanAnimation", 16, 4000, null, null, () => true);
            });
        }

        private void Scanner_OnScanResult(Result result)
        {
            // Scanning and analysis stop on the first result so the code is redeemed once. They
            // resume only in OnAppearing.
            scanner.IsScanning = false;
            scanner.IsAnalyzing = false;
            Device.BeginInvokeOnMainThread(async () =>
            {
                // Spaces are removed after trimming, so " AB 12 " becomes "AB12".
                string receivedUid = result.Text.Trim();
                receivedUid = receivedUid.Replace(" ", String.Empty);

                collectStarViewModel.code = receivedUid;
                collectStarViewModel.RedeemVoucherCommand.Execute(null);
            });
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            scanner.IsScanning = true;
            scanner.IsAnalyzing = true;
            Device.BeginInvokeOnMainThread(() =>
            {
                var animation = new Animation();
                var animationUp = new Animation(v => line.TranslationY = v, 0, 240, Easing.Linear);
                var animationAnchor = new Animation(v => line.AnchorY = v, 0, 240);
                var animationDown = new Animation(v => line.TranslationY = v, 240, 0, Easing.Linear);
                animation.Add(0, 0.5, animationUp);
                animation.Add(0, 1, animationAnchor);
                animation.Add(0.5, 1, animationDown);
                animation.Commit(this, "ScanAnimation", 16, 4000, null, null, () => true);
            });
        }

        protected override void OnDisappearing()
		{
			base.OnDisappearing();

			// Stops the camera and the looping scan-line animation registered under the name
			// ScanAnimation.
			scanner.IsScanning = false;
			scanner.IsAnalyzing = false;
			this.AbortAnimation("ScanAnimation");
        }

        private void BackIcon_Tapped(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }
    }
}
