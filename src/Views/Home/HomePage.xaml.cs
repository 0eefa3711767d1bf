/*
 * Code-behind for the home screen. Each Clicked handler pushes a new instance of one section page
 * (news, prices, stations, nearby, CSR or about) onto the navigation stack. Pushing needs a
 * NavigationPage ancestor, and App's root page is one. The handlers are async void to match the
 * event signature, so each wraps its await in a try/catch. Any exception from building the page or
 * navigating is discarded, and the user stays on this page.
 */
using System;
using DranoLia.Views.About;
using DranoLia.Views.CSR;
using DranoLia.Views.Nearby;
using DranoLia.Views.News;
using DranoLia.Views.Price;
using DranoLia.Views.Stations;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DranoLia.Views.Home
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomePage : ContentPage
    {
        public HomePage()
        {
            // InitializeComponent loads the compiled XAML; named elements and their event hookups
            // exist only after it runs.
            InitializeComponent();
        }

        private async void News_Clicked(object sender, EventArgs e)
        {
            try
            {
                await Navigation.PushAsync(new NewsPage());
            }
            catch (Exception)
            {
            }
        }

        private async void Price_Clicked(object sender, EventArgs e)
        {
            try
            {
                await Navigation.PushAsync(new PricePage());
            }
            catch (Exception)
            {
            }
        }

        private async void Stations_Clicked(object sender, EventArgs e)
        {
            try
            {
                await Navigation.PushAsync(new StationsPage());
            }
            catch (Exception)
            {
            }
        }

        private async void Nearby_Clicked(object sender, EventArgs e)
        {
            try
            {
                await Navigation.PushAsync(new NearbyPage());
            }
            catch (Exception)
            {
            }
        }

        private async void CSR_Clicked(object sender, EventArgs e)
        {
            try
            {
                await Navigation.PushAsync(new CSRPage());
            }
            catch (Exception)
            {
            }
        }

        private async void About_Clicked(object sender, EventArgs e)
        {
            try
            {
                await Navigation.PushAsync(new AboutPage());
            }
            catch (Exception)
            {
            }
        }
    }
}
