/*
 * Shows one notification's detail, using the Noti passed to the constructor to choose what the
 * view model loads when the page appears. The carousel draws every item with the same "email"
 * image, whatever the item holds.
 */
using DranoLia.ViewModels.Notification;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DranoLia.Models.Notification;
using Xamarin.Essentials;

namespace DranoLia.Views.Notification.NotiDetail
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotiDetailPage : ContentPage
    {
        NotificationListViewModel notiViewModel;
        Noti noti;
        public NotiDetailPage(Noti notiItem)
        {
            InitializeComponent();
            noti = notiItem;
            BindingContext = notiViewModel = new NotificationListViewModel();

            Carousel.ItemTemplate = new DataTemplate(() => new Image
            {
                Aspect = Aspect.AspectFill,
                Source = "email",
                WidthRequest = 420
            });
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
      
            // NotiID must be set before LoadDetailCommand runs, because the command is given no
            // argument.
            Device.BeginInvokeOnMainThread(() =>
            {
                notiViewModel.NotiID = noti.NotiId;
                notiViewModel.LoadDetailCommand.Execute(null);
            });

        }
        private void BackIcon_Tapped(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }
    }
}
