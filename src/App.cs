/*
 * Sets up the application: each service interface is registered with its implementation in
 * DependencyService, a latest-version check runs, and a WelcomePage opens inside a NavigationPage.
 * The services fetch IHttpClientProvider from the same registry in their constructors, so these
 * registrations have to exist before any service is resolved. Static fields hold process-wide
 * values that other code reads and writes directly; NearbyService reads latitude and longitude,
 * for example. ExecuteIfConnected runs network work only when internet access is reported, and
 * otherwise shows a warning popup.
 */
using System;
using System.Threading.Tasks;
using DranoLia.Services.CardRegister;
using DranoLia.Services.CSR;
using DranoLia.Services.HttpClientProvider;
using DranoLia.Services.Login;
using DranoLia.Services.MemberDashboard;
using DranoLia.Services.MemberDashboard.CollectStar;
using DranoLia.Services.MemberDashboard.Profile;
using DranoLia.Services.Nearby;
using DranoLia.Services.News;
using DranoLia.Services.Notification;
using DranoLia.Services.OpportunityList;
using DranoLia.Services.OpportunityList.Pending;
using DranoLia.Services.Price;
using DranoLia.Services.RedeemHistory;
using DranoLia.Services.Register;
using DranoLia.Services.Rewards;
using DranoLia.Services.Settings;
using DranoLia.Services.Stations;
using DranoLia.Services.TandC;
using DranoLia.Services.TransactionHistory;
using DranoLia.Views.Main.MessagePopup;
using DranoLia.Views.Welcome;
using Plugin.LatestVersion;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace DranoLia
{
    public class App : Application
    {
        public static string _NOTI_TOKEN;
        /// <summary>
        /// True when the version check reports that the installed version is not the latest; stays
        /// false if the check throws.
        /// </summary>
        public static bool _IsUpDateAvailable;
        public static bool _IsSupportXF;
        public static int FotgotPassword;
        public static string User_Phone_Number;
        public static string User_Email;
        /// <summary>
        /// Device coordinates in degrees. NearbyService inserts them into its search query, so the
        /// search uses 0,0 until something assigns them.
        /// </summary>
        public static double latitude;
        public static double longitude;

        public App()
        {
            // Register maps an interface to a type that DependencyService builds on the first Get
            // and then shares as a global instance. Lookups happen at Get time, so the order of
            // these calls does not matter.
            DependencyService.Register<IHttpClientProvider, HttpClientProvider>();
            DependencyService.Register<ISettingService, SettingService>();
            DependencyService.Register<ILoginService, LoginService>();
            DependencyService.Register<IMemberService, MemberService>();
            DependencyService.Register<ICollectStarService, CollectStarService>();
            DependencyService.Register<IProfileService, ProfileService>();
            DependencyService.Register<INotificationService, NotificationService>();
            DependencyService.Register<IOpportunityService, OpportunityService>();
            DependencyService.Register<IPendingService, PendingService>();
            DependencyService.Register<IPriceService, PriceService>();
            DependencyService.Register<IRedeemHistoryService, RedeemHistoryService>();
            DependencyService.Register<IRegisterService, RegisterService>();
            DependencyService.Register<IRewardsService, RewardsService>();
            DependencyService.Register<IStationsService, StationsService>();
            DependencyService.Register<ITandCService, TandCService>();
            DependencyService.Register<IHistoryService, HistoryService>();
            DependencyService.Register<INearbyService, NearbyService>();
            DependencyService.Register<INewsService, NewsService>();
            DependencyService.Register<ICSRService, CSRService>();
            DependencyService.Register<ICardRegisterService, CardRegisterService>();

            try
            {
                // Task.Run moves the check off the calling thread, and .Result blocks the
                // constructor until it finishes. The result is negated, so true means a newer
                // version exists. Any exception, including one wrapped in an AggregateException by
                // .Result, is caught here and leaves the flag unchanged.
                _IsUpDateAvailable = !Task.Run(() => CrossLatestVersion.Current.IsUsingLatestVersion()).Result;
            }
            catch (Exception)
            {
            }

            // Wrapping the first page in a NavigationPage lets pages opened from it use
            // Navigation.PushAsync.
            MainPage = new NavigationPage(new WelcomePage());
        }

        /// <summary>
        /// Only NetworkAccess.Internet counts as connected; ConstrainedInternet, Local and other
        /// states get the warning. Exceptions thrown by the action propagate to the caller.
        /// </summary>
        public static async Task ExecuteIfConnected(Func<Task> actionToExecuteIfConnected)
        {
            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                await actionToExecuteIfConnected();
            }
            else
            {
                // The popup is pushed with animation, and the await covers only the push, not the
                // user closing it.
                await PopupNavigation.Instance.PushAsync(new MessagePopup("There is no internet connection. Please check your connection and try again.", "Warning"), true);
            }
        }
    }
}
