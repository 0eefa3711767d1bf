/*
 * Member dashboard page bound to a MemberDashboardViewModel. Member data reloads when the page
 * appears, when the App sends "OnRefresh" or "OnProfileRefresh", and when the stepper value goes
 * up. The notification count comes from a separate NotificationListViewModel that feeds the
 * noticount and notibox controls. That count is loaded at construction, on each appearance, and
 * again when the pushed notification page disappears. Two flags drop repeated taps while a
 * navigation push is still running.
 */
using DranoLia.ViewModels.MemberDashboard;
using DranoLia.ViewModels.Notification;
using DranoLia.Views.MemberDashboard.QR_or_Voucher;
using DranoLia.Views.MemberDashboard.QRScanner;
using DranoLia.Views.Nearby;
using DranoLia.Views.Notification;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DranoLia.Views.MemberDashboard
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MemberPage : ContentPage
	{
        MemberDashboardViewModel memberViewModel;
        /// <summary>
        /// Set while Noti_Tapped is pushing the notification page, so extra taps in that time are
        /// ignored.
        /// </summary>
        public bool DisableMultiClickNoti = false;
        /// <summary>
        /// Guards Button_Clicked the same way for the QR page push.
        /// </summary>
        private bool DisableMultiClick = false;
        NotificationListViewModel notificationViewModel = new NotificationListViewModel();

        public MemberPage()
        {
            InitializeComponent();
            BindingContext = memberViewModel = new MemberDashboardViewModel();

            // Both subscriptions register the App instance, not this page, as subscriber, and pass
            // a null source so messages from any sender are accepted. Unsubscribing would
            // therefore need the App instance. BeginInvokeOnMainThread runs the reload on the UI
            // thread whatever thread sent the message.
            MessagingCenter.Subscribe<App>(Application.Current as App, "OnRefresh", (sender) =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {

                    memberViewModel.LoadItemsCommand.Execute(null);

                });
               
                
            }, null);

            MessagingCenter.Subscribe<App>(Application.Current as App, "OnProfileRefresh", (sender) =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {

                    memberViewModel.LoadItemsCommand.Execute(null);

                });


            }, null);

            // Runs the count command and then awaits ExecuteLoadNotiCountCommand directly.
            // noticount gets its binding context before the await and notibox after it. Any
            // exception is caught and ignored, so a failed count load does not stop page
            // construction.
            Device.BeginInvokeOnMainThread(async () => 
            {
                try
                {
                    notificationViewModel.LoadNotiCountCommand.Execute(null);
                    noticount.BindingContext = notificationViewModel;
                    await notificationViewModel.ExecuteLoadNotiCountCommand();
                    notibox.BindingContext = notificationViewModel;
                }
                catch (Exception ex)
                {

                }
            });
        }

        /// <summary>
        /// Also runs each time the user returns from a pushed page, so member data, point expiry
        /// and the notification count are all reloaded on every return.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            Device.BeginInvokeOnMainThread(async () =>
            {
                memberViewModel.LoadItemsCommand.Execute(null);
                memberViewModel.LoadPointExpiryCommand.Execute(null);
                notificationViewModel.LoadNotiCountCommand.Execute(null);
                noticount.BindingContext = notificationViewModel;
                await notificationViewModel.ExecuteLoadNotiCountCommand();
                notibox.BindingContext = notificationViewModel;
            });
        }
        private void DrawerOpen_Clicked(object sender, EventArgs e)
        {
            // Only opens the Shell flyout. A flyout that is already open is left as is.
            if (!Shell.Current.FlyoutIsPresented)
            {
                Shell.Current.FlyoutIsPresented = true;
            }
        }

        private async void Noti_Tapped(object sender, EventArgs e) 
        {
            if (DisableMultiClickNoti) return;
            DisableMultiClickNoti = true;
            NotiPage notiPage = new NotiPage();
            // Hooking Disappearing lets the badge refresh once the user leaves the notification
            // page.
            notiPage.Disappearing += NotiPage_Disappearing;
            await Navigation.PushAsync(notiPage);
            DisableMultiClickNoti = false;
        }

        /// <summary>
        /// Reloads the count and reassigns the same view model to both badge controls after
        /// returning from NotiPage.
        /// </summary>
        private async void NotiPage_Disappearing(object sender, EventArgs e)
        {
            notificationViewModel.LoadNotiCountCommand.Execute(null);
            await notificationViewModel.ExecuteLoadNotiCountCommand();
            noticount.BindingContext = notificationViewModel;
            notibox.BindingContext = notificationViewModel;
        }

        async void Button_Clicked(System.Object sender, System.EventArgs e)
        {
            if (DisableMultiClick) return;
            DisableMultiClick = true;
            await Navigation.PushAsync(new QR_Read_Page());
            DisableMultiClick = false;
        }

        private void Stepper_OnValueChanged(object sender, ValueChangedEventArgs e)
        {
            // Only an increase reloads. For example, 2 to 3 reloads the items, while 3 to 2 or an
            // unchanged value does nothing.
            if (e.NewValue > e.OldValue)
            {
                Device.BeginInvokeOnMainThread(() =>
                {

                    memberViewModel.LoadItemsCommand.Execute(null);

                });
            }
        }
    }
}
