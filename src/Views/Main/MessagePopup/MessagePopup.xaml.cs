/*
 * A popup page showing a title and a message; its close button pops the top entry of the shared
 * popup stack. App.ExecuteIfConnected pushes one to show the offline warning.
 */
using System;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DranoLia.Views.Main.MessagePopup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MessagePopup : PopupPage
    {
        public string Message { get; }

        public MessagePopup(string message, string title)
        {
            InitializeComponent();
            Message = message;
            Title = title;
            // The labels come from the compiled XAML, which is why they are set only after
            // InitializeComponent.
            titleLabel.Text = title;
            messageLabel.Text = message;
        }

        private async void CloseButton_Clicked(object sender, EventArgs e)
        {
            try
            {
                // PopAsync removes whichever popup is topmost, which is this one only if nothing
                // was pushed above it; any failure here is ignored.
                await PopupNavigation.Instance.PopAsync();
            }
            catch (Exception)
            {
            }
        }
    }
}
