/*
 * Lists notifications and reloads them in three cases: when the page appears, on pull-to-refresh,
 * and when a detail page opened from the list closes. The page shares one
 * NotificationListViewModel as its binding context. Refreshing is handled in two places, the
 * RefreshCommand set in code and the NotiListView_Refreshing handler. They clear IsRefreshing at
 * different points: the command clears it before the load and the handler clears it after.
 */
using DranoLia.Models.Notification;
using DranoLia.ViewModels.Notification;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace DranoLia.Views.Notification
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotiPage : ContentPage
    {
    
        NotificationListViewModel notificationViewModel;
        public NotiPage()
        {
            InitializeComponent();
            try
            {
                BindingContext = notificationViewModel = new NotificationListViewModel();

                // The spinner is cleared before the load starts, so it does not stay visible while
                // the items are fetched.
                notiListView.RefreshCommand = new Command(() => {

                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        notiListView.IsRefreshing = false;

                        await notificationViewModel.ExecuteLoadItemsCommand();
                    });

                });
            }
            catch(Exception ex)
            {

            }

          
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            Device.BeginInvokeOnMainThread(async () =>
            {

                notificationViewModel.LoadItemsCommand.Execute(null);
            });

        }
        private void Button_Clicked(object sender, EventArgs e)
        {

        }

        private void BackIcon_Tapped(object sender, EventArgs e)
        {
            try
            {
                Navigation.PopAsync();
            }
            catch(Exception ex)
            {

            }
        }

        /// <summary>
        /// A null selection, such as the one caused by clearing SelectedItem below, returns early.
        /// </summary>
        private async void NotiListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
       
            var item = e.SelectedItem as Noti;
            if (item == null)
                return;

            var notiDetailPage =  new NotiDetail.NotiDetailPage(item);
            // Subscribing to the detail page's Disappearing event makes the list reload after the
            // user returns from a notification. This lets any change the detail page made show up
            // in the list.
            notiDetailPage.Disappearing += NotiDetailPage_Disappearing;
            await Navigation.PushAsync(notiDetailPage);
     
            notiListView.SelectedItem = null;
        }

        void NotiDetailPage_Disappearing(object sender, EventArgs e)
        {

            notificationViewModel.LoadItemsCommand.Execute(null);
        }

        /// <summary>
        /// Awaits the load first and only then hides the spinner, so the indicator stays visible
        /// for the whole fetch.
        /// </summary>
        private void NotiListView_Refreshing(object sender, EventArgs e)
        {
            
            Device.BeginInvokeOnMainThread(async () =>
            {
                await notificationViewModel.ExecuteLoadItemsCommand();
                notiListView.IsRefreshing = false;
            });


        }
    }
}
