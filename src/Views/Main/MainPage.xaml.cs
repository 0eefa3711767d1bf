/*
 * Hosts the member Shell: the constructor binds a MemberDashboardViewModel, registers the
 * "profile" route and queues a first LoadItemsCommand run on the main thread. Two MessagingCenter
 * messages from App, "OnRefresh" and "OnProfileRefresh", each rerun that load, and OnParentSet
 * drops both subscriptions once the shell is detached. A NotificationListViewModel loads once at
 * start. On the root page, leaving needs a second back press within two seconds, counted in Count
 * and reset by an Android handler. Log-out and the update flag both replace the app's main page
 * with WelcomePage.
 */
using DranoLia.ViewModels.Login;
using DranoLia.ViewModels.MemberDashboard;
using DranoLia.Views.Login;
using DranoLia.Views.MemberDashboard.Profile;
using DranoLia.Views.Welcome;
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DranoLia.Services.Settings;
using System.Linq;
using DranoLia.ViewModels.Notification;

namespace DranoLia.Views.Main
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPage : Shell
    {
        MemberDashboardViewModel memberViewModel;
        ISettingService settingService;
        /// <summary>
        /// Back presses seen on the root page since the last reset; 1 means the next press exits.
        /// </summary>
        int Count = 0;
        /// <summary>
        /// Set while a profile push is in flight, so repeated taps push only one ProfilePage.
        /// </summary>
        bool DisableMultiClick = false;

        public MainPage()
        {
            try
            {
                FFImageLoading.Forms.Platform.CachedImageRenderer.Init(true);
                InitializeComponent();
                BindingContext = memberViewModel = new MemberDashboardViewModel();
                settingService = DependencyService.Get<ISettingService>();
                Routing.RegisterRoute("profile", typeof(ProfilePage));
                Device.BeginInvokeOnMainThread(() =>
                {
                    memberViewModel.LoadItemsCommand.Execute(null);
                });

                MessagingCenter.Subscribe<App>(this, "OnRefresh", (sender) =>
             {
                 Device.BeginInvokeOnMainThread(() =>
                 {
                     memberViewModel.LoadItemsCommand.Execute(null);
                 });
             }, null);

                MessagingCenter.Subscribe<App>(this, "OnProfileRefresh", (sender) =>
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        memberViewModel.LoadItemsCommand.Execute(null);
                    });
                }, null);


                // The notification list is loaded and read once, and the result is discarded; any
                // failure is swallowed so it cannot stop the shell from starting.
                Device.BeginInvokeOnMainThread(async () =>
                { 
                    try
                    {
                        NotificationListViewModel notificationViewModel = new NotificationListViewModel();
                        await notificationViewModel.ExecuteLoadItemsCommand();
                        _ = notificationViewModel.NotificationList;
                    }
                    catch (Exception)
                    {
                    }

                });
            }
            catch (Exception)
            {
            }
        }

        protected override void OnParentSet()
        {
            base.OnParentSet();

            // A null Parent means the shell was removed, so the subscriptions made in the
            // constructor are released here.
            if (Parent == null)
            {
                MessagingCenter.Unsubscribe<App>(this, "OnRefresh");
                MessagingCenter.Unsubscribe<App>(this, "OnProfileRefresh");
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // While App reports an update, the whole shell is replaced with WelcomePage each time
            // it appears.
            if (App._IsUpDateAvailable)
            {
                Application.Current.MainPage = new NavigationPage(new WelcomePage());
            }
        }

        protected override bool OnBackButtonPressed()
        {
            // Pages pushed above the root pop normally; the exit confirmation applies only at the
            // root.
            if (Navigation.NavigationStack.Count > 1)
            {
                return base.OnBackButtonPressed();
            }
            if (Count >= 1)
            {
                Count = 0;
                return base.OnBackButtonPressed();
            }
            else
            {
                // First press is counted, toasted and consumed: a second press 1.5 s later sees
                // Count 1 and exits, while one at 2.5 s finds Count reset to 0 by the timer.
                Count = Count + 1;
                StartTimer(TimeSpan.FromMilliseconds(2000));
                DependencyService.Get<Toast>().Show("Press again to exit");
                return true;
            }
        }

        public void StartTimer(TimeSpan interval)
        {
            // An Android Handler on the main looper ties this to Android; after the delay it
            // clears Count and disposes the handler.
            var handler = new global::Android.OS.Handler(global::Android.OS.Looper.MainLooper);
                handler.PostDelayed(() =>
                {
                    Count = 0;
                    handler.Dispose();
                    handler = null;
                }, (long)interval.TotalMilliseconds);
        }
        async void MenuItem_ClickedAsync(System.Object sender, System.EventArgs e)
        {            
            if ((await DisplayAlert("Logout", "Do you want to Logout?", "OK", "CANCEL")) == true)
            {
                // Clearing the stored token logs the user out before the root becomes WelcomePage.
                settingService.AuthAccessToken = "";
                Application.Current.MainPage = new NavigationPage(new WelcomePage());
            }
        }

        async void Profile_Tapped(System.Object sender, System.EventArgs e)
        {
            try
            { 
                if (DisableMultiClick)
                {
                    return;
                }
                DisableMultiClick = true;
                await Navigation.PushAsync(new ProfilePage());
                Shell.Current.FlyoutIsPresented = false;
                DisableMultiClick = false;
            }
            catch (Exception)
            {
            }
        }

        static MenuItem CreateMenuItem(string title, ICommand cmd)
        {
            return new MenuItem
            {
                Text = "Log Out",
                IconImageSource = "logout.png",
                Command = cmd
            };
        }
    }
}
