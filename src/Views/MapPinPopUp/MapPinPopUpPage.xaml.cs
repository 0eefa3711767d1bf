/*
 * Shows a popup with a station's name, address and phone, and can open the platform map for
 * driving directions to it or dial its number. The constructor keeps the station in Route for the
 * route button, which it shows only when OpenMap is 1.
 */
using DranoLia.Models.Stations;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;

namespace DranoLia.Views.MapPinPopUp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MapPinPopUpPage : PopupPage
    {
        public MapPinPopUpPage(Station station,int OpenMap=0)
        {
            InitializeComponent();
            try
            {
                Route = station;
                StationName.Text = station.Stationname;
                if (!string.IsNullOrEmpty(station.Address))
                {
                    // Double-quote characters become spaces before display; a null or empty value
                    // leaves the label as declared in XAML.
                    Address.Text =station.Address.Replace('"', ' ');
                }
                if (!string.IsNullOrEmpty(station.Telephone))
                {
                    Phone.Text = station.Telephone.Replace('"', ' ');                
                }
                if (OpenMap == 1)
                {                   
                    RouteButton.IsVisible = true;
                }
                else {
                    RouteButton.IsVisible = false;
                }
            }
            catch (Exception)
            {
            }
        }

        Station Route = new Station();
        async void Button_Clicked(System.Object sender, System.EventArgs e)
        {
            // Closes this popup with animation.
            await PopupNavigation.Instance.PopAsync(true);
        }
        void RouteClick_Clicked(System.Object sender, System.EventArgs e)
        {
            try
            {
                double latitude = 0;
                double longitude = 0;
                if (Route.Latitude!=null || Route.Longitude!=null)
                {
                     latitude = Convert.ToDouble(Route.Latitude);
                     longitude = Convert.ToDouble(Route.Longitude);
                }
                Map.OpenAsync(latitude,longitude, new MapLaunchOptions{ NavigationMode= NavigationMode.Driving });             
            }
            catch (Exception)
            {
            }
        }

        void FirstLabelPhCall_Tapped(System.Object sender, System.EventArgs e)
        {
            PlacePhoneCall(Phone.Text.ToString());
        }
        /// <summary>
        /// Opens the dialer with the given number; errors, including on devices without a dialer,
        /// are swallowed.
        /// </summary>
        void PlacePhoneCall(string number)
        {
            try
            {
                PhoneDialer.Open(number);
            }
            catch (ArgumentNullException)
            {

            }
            catch (FeatureNotSupportedException)
            {
                // Phone Dialer is not supported on this device.
            }
            catch (Exception)
            {

            }
        }
    }
}
