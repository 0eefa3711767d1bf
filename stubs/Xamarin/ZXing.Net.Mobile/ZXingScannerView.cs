// Stand-in for ZXing.Net.Mobile.Forms: ZXingScannerView (the QR camera; RaiseScanResult plays a code read by it)
// and ZXingDefaultOverlay, with ZXing.Mobile.MobileBarcodeScanningOptions.
using System;
using Xamarin.Forms;
using ZXing.Mobile;

namespace ZXing.Mobile
{
    public class MobileBarcodeScanningOptions
    {
        public int DelayBetweenContinuousScans { get; set; }
    }
}

namespace ZXing.Net.Mobile.Forms
{
    public class ZXingScannerView : View
    {
        public delegate void ScanResultDelegate(ZXing.Result result);

        public static readonly BindableProperty IsScanningProperty = BindableProperty.Create(nameof(IsScanning), typeof(bool), typeof(ZXingScannerView), false);

        public static readonly BindableProperty IsAnalyzingProperty = BindableProperty.Create(nameof(IsAnalyzing), typeof(bool), typeof(ZXingScannerView), true);

        public static readonly BindableProperty IsTorchOnProperty = BindableProperty.Create(nameof(IsTorchOn), typeof(bool), typeof(ZXingScannerView), false);

        public static readonly BindableProperty OptionsProperty = BindableProperty.Create(nameof(Options), typeof(MobileBarcodeScanningOptions), typeof(ZXingScannerView), null);

        public event ScanResultDelegate OnScanResult;

        /// <summary>
        /// Setting this starts or stops no camera here, unlike the real view; it only gates
        /// RaiseScanResult.
        /// </summary>
        public bool IsScanning
        {
            get { return (bool)GetValue(IsScanningProperty); }
            set { SetValue(IsScanningProperty, value); }
        }

        public bool IsAnalyzing
        {
            get { return (bool)GetValue(IsAnalyzingProperty); }
            set { SetValue(IsAnalyzingProperty, value); }
        }

        public bool IsTorchOn
        {
            get { return (bool)GetValue(IsTorchOnProperty); }
            set { SetValue(IsTorchOnProperty, value); }
        }

        // The stand-in camera has no torch.
        public bool HasTorch
        {
            get { return false; }
        }

        public MobileBarcodeScanningOptions Options
        {
            get { return (MobileBarcodeScanningOptions)GetValue(OptionsProperty); }
            set { SetValue(OptionsProperty, value); }
        }

        /// <summary>
        /// Does nothing in this stub, whereas the real view asks the camera to focus.
        /// </summary>
        public void AutoFocus()
        {
        }

        // The camera read a code: delivered only while scanning and analysing, as on a phone.
        // Returns whether OnScanResult was raised.
        public bool RaiseScanResult(ZXing.Result result)
        {
            if (!IsScanning || !IsAnalyzing)
            {
                return false;
            }
            ScanResultDelegate handler = OnScanResult;
            if (handler != null)
            {
                handler(result);
            }
            return true;
        }
    }

    /// <summary>
    /// Draws nothing in this stub, whereas the real overlay lays out its labels and flash button in
    /// this grid, so TopText is only stored here.
    /// </summary>
    public class ZXingDefaultOverlay : Grid
    {
        public delegate void FlashButtonClickedDelegate(Button sender, EventArgs e);

        public static readonly BindableProperty TopTextProperty = BindableProperty.Create(nameof(TopText), typeof(string), typeof(ZXingDefaultOverlay), string.Empty);

        public static readonly BindableProperty ShowFlashButtonProperty = BindableProperty.Create(nameof(ShowFlashButton), typeof(bool), typeof(ZXingDefaultOverlay), false);

        // Raised by the overlay's flash button, which is not drawn here.
#pragma warning disable CS0067
        public event FlashButtonClickedDelegate FlashButtonClicked;
#pragma warning restore CS0067

        public string TopText
        {
            get { return (string)GetValue(TopTextProperty); }
            set { SetValue(TopTextProperty, value); }
        }

        public bool ShowFlashButton
        {
            get { return (bool)GetValue(ShowFlashButtonProperty); }
            set { SetValue(ShowFlashButtonProperty, value); }
        }
    }
}
