/*
 * Shows stations as pins on a Google map and opens a pin popup for a tapped or passed-in place.
 * The constructor queues its setup on the main thread: it stores an optional place, sets route to
 * 1 when one is given and 0 otherwise, binds a StationsViewModel and creates LoadItemsCommand.
 * OnAppearing centres the map on that place or on the last known device location and runs the
 * command, which loads the view model's stations and then has GetStations replace each station's
 * pin, matched by ZIndex to the station id. OnAppearing relies on the command already existing.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using DranoLia.Models.Stations;
using DranoLia.ViewModels.Stations;
using Plugin.Permissions;
using Plugin.CurrentActivity;
using Xamarin.Forms.GoogleMaps;
using Xamarin.Essentials;
using Rg.Plugins.Popup.Services;
using DranoLia.Views.MapPinPopUp;
using Acr.UserDialogs;
using Xamarin.Forms.Xaml;
using System.Runtime.CompilerServices;
using DranoLia.Models.Nearby;

namespace DranoLia.Views.Stations
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    
    public partial class StationsPage : ContentPage
    {
        /// <summary>
        /// Replaced by the constructor's argument once its queued work runs; null there means no
        /// single place, so the map shows the view model's stations around the device.
        /// </summary>
        private Result place = new Result();
        private StationsViewModel stationsViewModel;
        private Result station;
        /// <summary>
        /// 1 when a place was passed in, 0 otherwise; handed to every MapPinPopUpPage this page
        /// opens.
        /// </summary>
        public int route;

        public Command LoadItemsCommand { get; set; }

        /// <summary>
        /// Chains to the main constructor with no place, so route ends up 0.
        /// </summary>
        public StationsPage() : this(null) { }

        public StationsPage(Result station = null)
        {
            try
            {
                // All setup is queued rather than run inline, so fields such as LoadItemsCommand
                // are set only when this queued work runs, not when the constructor returns.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    try
                    {
                        InitializeComponent();
                        this.place = station;
                        if (station != null)
                        {
                            route = 1;
                        }
                        else
                        {
                            route = 0;

                        }
                        BindingContext = stationsViewModel = new StationsViewModel();


                        LoadItemsCommand = new Command(async () =>
                        {
                            await ExecuteLoadItemsCommand();
                        });
                    }
                    catch (Exception ex)
                    { }
                });
            }
            catch (Exception ex)
            { }

        }


        private async void BackIcon_Tapped(object sender, EventArgs e)
        {
            try
            {
                // If popping the navigation stack throws, the page is removed from the modal stack
                // instead.
                await Navigation.PopAsync();
            }
            catch (Exception ex)
            {
                await Navigation.PopModalAsync();
            }
        }

        protected override bool OnBackButtonPressed()
        {
            // When an open popup takes the back press, the top popup is popped and true is
            // returned, so the page itself stays.
            if (Rg.Plugins.Popup.Popup.SendBackPressed(null))
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await PopupNavigation.Instance.PopAsync();
                });
                return true;
            }
            else
            {
                return base.OnBackButtonPressed();
            }
        }


        protected override void OnAppearing()
        {
            
            try
            {
                base.OnAppearing();
                // Copy taken before the queued work; it decides below whether the place popup is
                // pushed.
                Result placeShown = place;
                Device.BeginInvokeOnMainThread(async () =>
                {
                    try
                    {
                        // Uses the cached last known location; with no location and no place, the
                        // map is not moved and only the stations load.
                        var location = await Xamarin.Essentials.Geolocation.GetLastKnownLocationAsync();

                        if (location != null || place != null)
                        {
                            try
                            {
                                
                                if (place != null)
                                {

                                    // A given place is shown close up at a 1 mile radius.
                                    map.MoveToRegion(MapSpan.FromCenterAndRadius(new Position(place.Geometry.Location.Lat, place.Geometry.Location.Lng), Distance.FromMiles(1.0)), true);
                                    LoadItemsCommand.Execute(null);
                                }
                                else
                                {

                                    // Without a place, the map centres on the device at a 200 mile
                                    // radius.
                                    map.MoveToRegion(MapSpan.FromCenterAndRadius(new Position(location.Latitude, location.Longitude), Distance.FromMiles(200)), true);
                                    LoadItemsCommand.Execute(null);
                                }
                                if (placeShown != null)
                                {
                                    Station stations = new Station();
                                    stations.Latitude = place.Geometry.Location.Lat;
                                    stations.Longitude = place.Geometry.Location.Lng;
                                    stations.Stationname = place.Name;
                                    // Joins both numbers with a comma, for example "A" and "B"
                                    // give "A,B"; a null number leaves that side empty.
                                    stations.Telephone = place.Formatted_Phone_Number + "," + place.International_Phone_Mumber;
                                    stations.Address = place.Formatted_Address;

                                    // The passed-in place opens its popup straight away, with
                                    // route 1.
                                    await PopupNavigation.Instance.PushAsync(new MapPinPopUpPage(stations, route), true);
                                }


                            }
                            catch (Exception ex)
                            {
                                Console.WriteLine(ex);

                                // Hides the loading indicator so it does not stay on screen after
                                // a failure here.
                                UserDialogs.Instance.HideLoading();

                            }

                        }
                        else
                        {
                            LoadItemsCommand.Execute(null);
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
            catch (Exception ex)
            {

                UserDialogs.Instance.HideLoading();

            }
        }




        private async void Map_PinClicked(System.Object sender, Xamarin.Forms.GoogleMaps.PinClickedEventArgs e)
        {
            try
            {
                // Marks the click handled so the map skips its default pin handling; the Station
                // set as the Tag in GetStations feeds the popup.
                e.Handled = true;
                Station stations = e.Pin.Tag as Station;

                await PopupNavigation.Instance.PushAsync(new MapPinPopUpPage(stations, route), true);
            }

            catch (Exception ex)
            {

                UserDialogs.Instance.HideLoading();

            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }

        /// <summary>
        /// Returns right after queueing, so awaiting it does not wait for stations to load or for
        /// pins to be drawn.
        /// </summary>
        private async Task ExecuteLoadItemsCommand()
        {
            try
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    try
                    {
                        await stationsViewModel.ExecuteLoadItemsCommand();
                        await GetStations();
                    }
                    catch (Exception ex)
                    {
                        UserDialogs.Instance.HideLoading();
                    }
                });
            }
            catch (Exception ex)
            {
                UserDialogs.Instance.HideLoading();
            }
        }

        /// <summary>
        /// Pins either one station built from place or every station in the view model's
        /// StationList, then hides the loading indicator.
        /// </summary>
        Task GetStations()
        {
            try
            {

                ObservableCollection<Station> list = new ObservableCollection<Station>();

                if (place != null)
                {
                    Station stations = new Station();
                    stations.Latitude = place.Geometry.Location.Lat;
                    stations.Longitude = place.Geometry.Location.Lng;
                    stations.Stationname = place.Name;
                    stations.Telephone = place.Formatted_Phone_Number + "," + place.International_Phone_Mumber;
                    stations.Address = place.Formatted_Address;

                    list.Add(stations);

                }
                else
                {

                    // Uses the view model's collection itself; it may be null, in which case no
                    // pins are touched.
                    list = stationsViewModel.StationList;
                }




                if (list != null)
                {

                    foreach (var station in list)
                    {
                        if (map.Pins != null)
                        {

                            // Matching ZIndex text to Stationid finds the pin from an earlier
                            // load, which is removed so each station keeps a single pin; for
                            // example Stationid "12" matches ZIndex 12.
                            var pins = map.Pins.Where(x => x.ZIndex.ToString() == station.Stationid).FirstOrDefault();

                            if (pins != null)
                            {
                                
                                map.Pins.Remove(pins);
                               
                            }




                            // Missing coordinates count as 0; a station is pinned unless both are
                            // 0, so (0, 12.5) still gets a pin.
                            double latitude = station.Latitude != null ? Convert.ToDouble(station.Latitude) : 0;

                            double longitude = station.Longitude != null ? Convert.ToDouble(station.Longitude) : 0;


                            if (latitude != 0 || longitude != 0)
                            {



                                Pin pin = new Pin
                                {
                                    Type = PinType.Place,
                                    Position = new Position(latitude, longitude),
                                    Label = "Fuel Point",
                                    Icon = Device.RuntimePlatform == "Android" ? Xamarin.Forms.GoogleMaps.BitmapDescriptorFactory.FromBundle("custom_pin.png") : Xamarin.Forms.GoogleMaps.BitmapDescriptorFactory.FromView(new Image
                                    {
                                        Source = "custom_pin.png",
                                        WidthRequest = 25,
                                        HeightRequest = 25
                                    }),
                                    Tag = station,
                                    ZIndex = Convert.ToInt32(station.Stationid)
                                };

                                map.Pins.Add(pin);

                            }

                        }

                    }
                }
                // Reached only when nothing above throws.
                UserDialogs.Instance.HideLoading();

            }
            catch (Exception ex)
            {


            }
            // The work is synchronous; the completed task only lets ExecuteLoadItemsCommand await
            // this method.
            return Task.CompletedTask;
        }
    }
}
