/*
 * Runs the welcome screen. It shows the app version, sends the user to sign-in, sign-up or
 * straight to the home page, and asks the user to update when App reports a newer version. Back
 * presses need two steps to exit: the first press is consumed and opens a two-second window
 * through an Android Handler, and only a second press inside that window reaches the default back
 * handling. Count is the state shared by OnBackButtonPressed and the timer callback.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Android.OS;
using DranoLia.Views.Login.LoginPhoneOrEmail;
using DranoLia.Views.Login.SignInPhoneOrEmail;
using Application = Xamarin.Forms.Application;

namespace DranoLia.Views.Welcome
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WelcomePage : ContentPage
    {
        int Count;
        public WelcomePage()
        {
            InitializeComponent();
            try
            {
                #region Version Check
                var version = Xamarin.Essentials.VersionTracking.CurrentVersion;
                versionlbl.Text = "v " + version;
                #endregion
            }
            catch (Exception ex)
            {

            }
        }
        private async void Button_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new SignInPhoneOrEmailPage());
        }

        private void Skip_Tapped(object sender, EventArgs e)
        {
            // Replacing MainPage instead of pushing a page means the home page starts a new
            // navigation stack, and this page is not left beneath it.
            Application.Current.MainPage = new NavigationPage(new Views.Home.HomePage());
        }

        private async void SignUp_Tapped(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new LoginPhoneOrEmailPage());
        }

        protected override bool OnBackButtonPressed()
        {
            // For example, the first press finds Count at 0, so Count becomes 1, a toast is shown
            // and returning true blocks the default handling. A second press within 2000 ms finds
            // Count at 1, resets it and falls through to base.
            if (Count >= 1)
            {
                Count = 0;
                return base.OnBackButtonPressed();
            }
            Count++;
            StartTimer(TimeSpan.FromMilliseconds(2000));
            DependencyService.Get<Toast>().Show("Press again to exit");
            return true;
        }
        public void StartTimer(TimeSpan interval)
        {
            var handler = new Handler(Looper.MainLooper);
            handler.PostDelayed(() =>
            {
                // Resetting Count closes the window, so a press after this point counts as a first
                // press again.
                Count = 0;
                handler.Dispose();
                handler = null;
            }, (long)interval.TotalMilliseconds);
        }
        protected override async void OnAppearing()
        {
            try
            {

                if (App._IsUpDateAvailable)
                {
                    bool? res;
                    if (App._IsSupportXF || Xamarin.Forms.Device.RuntimePlatform == "iOS")
                    {
                        res = await XF.Material.Forms.UI.Dialogs.MaterialDialog.Instance.ConfirmAsync("A new version of Sample Loyalty Program is available. In order to be able to use this app, please upgrade. Install now?", "Update Available", "OK", "Cancel");
                    }
                    else
                    {
                        res = await DisplayAlert("Update Available", "A new version of Sample Loyalty Program is available. In order to be able to use this app, please upgrade. Install now?", "OK", "Cancel");
                    }

                    // Comparing with true treats a null result the same as Cancel.
                    if (res == true)
                    {
                        await Plugin.LatestVersion.CrossLatestVersion.Current.OpenAppInStore();
                    }
                }

            }
            catch (Exception ex)
            {

            }


        }
    }
}
