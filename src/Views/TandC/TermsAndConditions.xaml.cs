/*
 * Shows the terms-and-conditions page in one of two modes and, when the page is opened from the
 * registration flow, controls when the user can move on to registration. The parameterless
 * constructor shows the afterRegister section. The OTPModel constructor shows the beforeRegister
 * section and keeps the model so the continue handler can pass it on to RegisterPage. Each time
 * the page appears it runs the view model's load command, and the checkbox toggles whether the
 * continue button is visible.
 */
using System;
using DranoLia.Models.OTP;
using DranoLia.ViewModels.TandC;
using DranoLia.Views.Register;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DranoLia.Views.TandC
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TermsAndConditions : ContentPage
	{
        int lang = 0;
        OTPModel otpitem;
        TandCViewModel tAndCViewModel;
		public TermsAndConditions()
		{
			InitializeComponent();
            // The view model instance is kept in a field so OnAppearing can run its load command
            // on the same object that backs the bindings.
            BindingContext = tAndCViewModel = new TandCViewModel();
            beforeRegister.IsVisible = false;
            afterRegister.IsVisible = true;
        }
        public TermsAndConditions(OTPModel item)
        {
            InitializeComponent();


            BindingContext = tAndCViewModel = new TandCViewModel();
            beforeRegister.IsVisible = true;
            afterRegister.IsVisible = false;
            try
            {
                otpitem = item;
                lang = 0;
            }
            catch
            {
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // This runs on every appearance, so coming back to this page from RegisterPage reloads
            // the content.
            tAndCViewModel.loadItemCommand.Execute(null);
        }

        private void DrawerOpen_Clicked(object sender, EventArgs e)
        {
            if (!Shell.Current.FlyoutIsPresented)
            {
                Shell.Current.FlyoutIsPresented = true;
            }
        }

        private void Button_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Connectivity is read once, before dispatching, so the main-thread block acts on
                // the network state at the moment of the click.
                var network = Xamarin.Essentials.Connectivity.NetworkAccess;

                Device.BeginInvokeOnMainThread(async () =>
                {
                    if (network == Xamarin.Essentials.NetworkAccess.Internet)
                    {
                        await Navigation.PushAsync(new RegisterPage(otpitem));

                    }
                    else
                    {
                        await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(new Views.Main.MessagePopup.MessagePopup("No Internet Connection", "Error"), true);

                    }
                });
            }
            catch (Exception)
            {

            }
        }


        private void OnCheckBoxCheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            if (e.Value)
            {
                btnContinue.IsVisible = true;
            }
            else
            {
                btnContinue.IsVisible = false;
            }
        }
    }
}
