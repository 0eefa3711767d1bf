/*
 * Builds a scanner page in code: a full-screen ZXing view with the default overlay stacked on it
 * in a grid. Each scan result has its spaces removed and is handed to CollectStarViewModel to
 * redeem a voucher. The camera runs only while the page is shown, started in OnAppearing and
 * stopped in OnDisappearing.
 */
using System;
using DranoLia.ViewModels.MemberDashboard.CollectStar;
using Xamarin.Forms;
using ZXing.Net.Mobile.Forms;

namespace DranoLia.Views.MemberDashboard.QR_or_Voucher
{
    public class ScanPage : ContentPage
    {
        ZXingScannerView zxing;
        ZXingDefaultOverlay overlay;
        CollectStarViewModel collectStarViewModel;
        public ScanPage()
        {
            collectStarViewModel = new CollectStarViewModel(Navigation);

            //overlay with Flashlight button
            zxing = new ZXingScannerView
            {

                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            // Results are handled on the main thread. Only analysis is turned off, so the camera
            // preview keeps running.
            zxing.OnScanResult += (result) =>
            Device.BeginInvokeOnMainThread(async () =>
            {
                // Stop analysis until we navigate away so we don't keep reading barcodes
                zxing.IsAnalyzing = false;
                // Trimming and then removing every space turns " AB 12 " into "AB12" before
                // redemption.
                string receivedUid = result.Text.Trim();
                receivedUid = receivedUid.Replace(" ", string.Empty);

                collectStarViewModel.code = receivedUid;
                collectStarViewModel.RedeemVoucherCommand.Execute(null);

            });

            // The flash button appears only when the device reports a torch, and each click flips
            // the torch on or off.
            overlay = new ZXingDefaultOverlay
            {
                TopText = "Please align QR code within the frame.",
                ShowFlashButton = zxing.HasTorch
            };
            overlay.FlashButtonClicked += (sender, e) =>
            {
                zxing.IsTorchOn = !zxing.IsTorchOn;
            };
            Grid grid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
            };
            // The overlay is added after the scanner, so it is drawn on top of it.
            grid.Children.Add(zxing);
            grid.Children.Add(overlay);
            Content = grid;
        }
        protected override void OnAppearing()
        {
            Title = "Back";
            BackgroundColor = Color.Black;
            Content.BackgroundColor = Color.Black;
            base.OnAppearing();
            zxing.IsScanning = true;
        }
        protected override void OnDisappearing()
        {
            zxing.IsScanning = false;
            base.OnDisappearing();
        }
    }
}
