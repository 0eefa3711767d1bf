/*
 * Collects a contact message from four entry fields, validates them in a fixed order, then hands a
 * filled model to the view model to send and reports the outcome in a popup. A flag blocks repeat
 * taps from the moment validation starts until a warning is shown or the send finishes, and the
 * same model instance is reused for every send.
 */
using Rg.Plugins.Popup.Services;
using System;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DranoLia.Views.Contact.Message
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MessagePage : ContentPage
    {
        DranoLia.ViewModels.Contact.MessageViewModel messageViewModel;
        DranoLia.Models.Contact.MessageModel messageModel;
        /// <summary>
        /// True while a submit is in progress; each path of the click handler that shows a popup
        /// sets it back to false afterwards.
        /// </summary>
        bool DisableMultiClick = false;
        public MessagePage()
        {
            InitializeComponent();
            BindingContext = messageViewModel = new ViewModels.Contact.MessageViewModel();
            messageModel = new Models.Contact.MessageModel();
        }
        private void BackIcon_Tapped(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        private async void Button_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (DisableMultiClick)
                {
                    return;
                }
                DisableMultiClick = true;

                if (string.IsNullOrEmpty(this.userName.Text))
                {
                    await PopupNavigation.Instance.PushAsync(new Main.MessagePopup.MessagePopup("Please Fill Your Name", "Warning!"));
                    DisableMultiClick = false;
                    return;
                }
                else if (string.IsNullOrEmpty(this.emailBox.Text) || !(Regex.Match(this.emailBox.Text, @"^([\w\.\-]+)@([\w\-]+)((\.(\w){2,})+)$").Success))
                {
                    await PopupNavigation.Instance.PushAsync(new Main.MessagePopup.MessagePopup("Please Fill Your Email Correctly", "Warning!"));
                    DisableMultiClick = false;
                    return;
                }
                else if (string.IsNullOrEmpty(this.subject.Text))
                {
                    await PopupNavigation.Instance.PushAsync(new Main.MessagePopup.MessagePopup("Please Fill Subject", "Warning!"));
                    DisableMultiClick = false;
                    return;
                }
                else if (string.IsNullOrEmpty(this.message.Text))
                {
                    await PopupNavigation.Instance.PushAsync(new Main.MessagePopup.MessagePopup("Please Fill Your Message", "Warning!"));
                    DisableMultiClick = false;
                    return;
                }

                // The send is queued on the main thread and the click handler returns at once; the
                // flag stays set until the queued work resets it after its popup.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    messageModel.Name = this.userName.Text;
                    messageModel.Email = this.emailBox.Text;
                    messageModel.Subject = this.subject.Text;
                    messageModel.Message = this.message.Text;
                    messageViewModel.messageModel = messageModel;
                    await this.messageViewModel.ExecuteSendMessageItemsCommand();

                    // Status holds an integer code and is compared with the Success enumeration
                    // value; any other code shows the view model's message text as the warning.
                    if (messageViewModel.Status == (int)Enumerations.Status.Success)
                    {
                        await PopupNavigation.Instance.PushAsync(new Main.MessagePopup.MessagePopup("Send Message successfully", "Success"));
                        ResetData();
                        DisableMultiClick = false;
                    }
                    else
                    {
                        await PopupNavigation.Instance.PushAsync(new Main.MessagePopup.MessagePopup(messageViewModel.MSG, "Warning"));
                        DisableMultiClick = false;
                    }

                });
            }
            catch (Exception)
            {
            }
        }

        private void ResetData()
        {
            // Clearing to empty strings means a further submit fails the name check until the form
            // is filled in again.
            this.userName.Text = "";
            this.emailBox.Text = "";
            this.subject.Text = "";
            this.message.Text = "";
        }


    }
}
