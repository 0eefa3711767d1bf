/*
 * Shows a gift's name in a popup page. Closing it pops the popup stack and then sends "OnRefresh"
 * through MessagingCenter, with the current App as sender.
 */
using System;
using DranoLia.Models.OpportunityList;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DranoLia.Views.OpportunityList.Success
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SuccessPopup : PopupPage
    {
        bool DisableMultiClick = false;

        public SuccessPopup(Opportunitygift gift)
        {
            InitializeComponent();
            giftLabel.Text = gift.Gift;
        }

        private async void Close_Clicked(object sender, EventArgs e)
        {
            if (DisableMultiClick)
            {
                return;
            }
            // The flag is set before the await, so a tap that arrives while the pop is still
            // running returns early. It is never reset, so this page closes only once.
            DisableMultiClick = true;

            await PopupNavigation.Instance.PopAsync();
            MessagingCenter.Send((App)Application.Current, "OnRefresh");
        }
    }
}
