/*
 * Handles taps on the side menu list. A null selection is ignored. Item Id 6 asks for confirmation
 * and then logs out by resetting navigation to a new home page. Item Id 2 shows a notification
 * alert, and any other Id does nothing.
 */
using DranoLia.Models;
using DranoLia.Views.Home;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DranoLia.Views.HomeMenu
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MenuPage : ContentPage
    {
        List<HomeMenuItem> menuItems;
        private async void ListViewMenu_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing the list selection raises this event again with a null item, so returning
            // here keeps that from being handled as a tap.
            if (e.SelectedItem == null)
                return; // has been set to null, do not 'process' tapped event

            var id = ((HomeMenuItem)e.SelectedItem).Id;
            if (id == 6)
            {
                var result = await DisplayAlert("Logout", "Do you want to Logout?", "OK", "CANCEL");

                if (result.Equals(true))
                {
                    // ToList copies the stack first because RemovePage changes NavigationStack
                    // during the loop. Take(Count - 1) keeps only the top page; for example, a
                    // stack of 3 removes the bottom 2. A count of 0 gives Take(-1), which yields
                    // nothing.
                    foreach (var page in Navigation.NavigationStack.Take(Navigation.NavigationStack.Count - 1).ToList())
                    {
                        Navigation.RemovePage(page);
                    }

                    Application.Current.MainPage = new NavigationPage(new DranoLia.Views.Home.HomePage());
                }

            }
            else if (id == 2)
            {
                await DisplayAlert("Notification", "Notification", "OK", "CANCEL");
            }
        }
    }
}
