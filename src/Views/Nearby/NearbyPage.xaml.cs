/*
 * Lists nearby stations from a NearbyViewModel. Each time the page appears, it reads the device's
 * last known location into App.latitude and App.longitude and then runs the view model's load
 * command. The search bar replaces the list's ItemsSource with a case-insensitive name filter over
 * the view model's resultList. Tapping a station loads its details through ExecuteNearByDetail and
 * shows them in a modal StationsPage. CreateLoadingTemplate builds a Lottie animation view whose
 * playback follows IsBusy.
 */
using System;
using DranoLia.ViewModels;
using Plugin.Permissions.Abstractions;
using Plugin.Permissions;
using ZXing.Net.Mobile.Forms;
using System.Collections.Generic;
using System.Linq;
using DranoLia.Models;
using DranoLia.ViewModels.Nearby;
using DranoLia.Models.Nearby;
using DranoLia.Views.Stations;
using Lottie.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;

namespace DranoLia.Views.Nearby
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NearbyPage : ContentPage
    {
        NearbyViewModel nearbyViewModel;

        public NearbyPage()
        {
            InitializeComponent();
            BindingContext = nearbyViewModel = new NearbyViewModel();

        }
        protected override void OnAppearing()
        {
            base.OnAppearing();

            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    // GetLastKnownLocationAsync returns a cached fix and can return null. In that
                    // case no load runs and the previous coordinates stay in App.
                    var location = await Geolocation.GetLastKnownLocationAsync();

                    if (location != null)
                    {
                        App.latitude = location.Latitude;
                        App.longitude = location.Longitude;
                        // The coordinates are stored in App before the load command is queued on
                        // the main thread.
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            nearbyViewModel.LoadItemsCommand.Execute(null);
                        });
                    }
                }
                catch (FeatureNotSupportedException fnsEx)
                {

                }
                catch (FeatureNotEnabledException fneEx)
                {

                }
                catch (PermissionException pEx)
                {

                }
                catch (Exception ex)
                {

                }
            });


        }

        private void SearchBar_TextChanged(object sender, TextChangedEventArgs e)
        {
            string text = e.NewTextValue.ToLower();
            // Each keystroke builds a new list for ItemsSource; the view model's collection is
            // left unchanged.
            stationsListView.ItemsSource = GetList(text);
        }
        /// <summary>
        /// Works on a copy of resultList. A null or empty search returns every item. Otherwise it
        /// keeps items whose lowercased Name contains the text, which the caller has already
        /// lowercased; for example, "sta" matches a Name of "Main Station".
        /// </summary>
        List<Result> GetList(string searchText = null)
        {

            var query = nearbyViewModel.resultList.ToList();

            if (String.IsNullOrEmpty(searchText))
                return query;

            return query.Where(item => item.Name.ToLower().Contains(searchText)).ToList();
        }

        private void BackIcon_Tapped(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        private async void StationsListView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                // The whole tap handling is queued on the main thread, so the outer try only
                // covers the queueing. The inner try catches and ignores any error from the detail
                // load or the navigation.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    try
                    {
                        var item = e.Item as Result;
                        if (item == null)
                            return;

                        // The detail call must finish first because StationsPage is built from
                        // detailresult, which this call fills.
                        await nearbyViewModel.ExecuteNearByDetail(item.PlaceId);

                        await Navigation.PushModalAsync(new StationsPage(nearbyViewModel.detailresult));

                        // Clears the row highlight once the modal push completes.
                        stationsListView.SelectedItem = null;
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

        /// <summary>
        /// Builds an AnimationView that shows the "SkeletonListLoading.json" animation. AutoPlay
        /// and Loop are both bound to IsBusy on the view's binding context, so the animation plays
        /// and repeats only while IsBusy is true.
        /// </summary>
        static DataTemplate CreateLoadingTemplate()
        {
            return new DataTemplate(() =>
            {
                var animationView = new AnimationView
                {
                    BackgroundColor = Color.Transparent,
                    HeightRequest = 600,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    WidthRequest = 400
                };
                animationView.SetValue(AnimationView.AnimationProperty, "SkeletonListLoading.json");
                animationView.SetBinding(AnimationView.AutoPlayProperty, "IsBusy");
                animationView.SetBinding(AnimationView.LoopProperty, "IsBusy");
                return animationView;
            });
        }
    }
}
