/*
 * Shows the outcome of a star collection. The incoming message text picks the heading and image,
 * and the text itself is displayed. The OK and back taps both replace the application's root with
 * a new MainPage, which drops the whole navigation stack. An "OnCollected" message from the App is
 * relayed as "OnCollectedAndCancel" so that QR_Read_Page pops itself.
 */
using DranoLia.ViewModels.MemberDashboard.CollectStar;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DranoLia.Views.MemberDashboard.StarCollectedMessage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StarCollectedMessagePage : ContentPage
    {
        CollectStarViewModel collectStarViewModel;
        string Msg = "";
        Image image = new Image ();
        public StarCollectedMessagePage(string Message)
        {
            InitializeComponent();
            BindingContext = collectStarViewModel = new CollectStarViewModel(Navigation);

            // Contains is case-sensitive, so only the exact phrase counts as success and any other
            // text shows the failure state. Message must not be null, since Contains is called on
            // it.
            if(Message.Contains ("This code is successfully collected"))
            {
                MessageStatus.Text = "Congratulations !";

                imageCheck.Source = "ani_star.gif";
            }
            else 
            {
                MessageStatus.Text = "Sorry !";
                imageCheck.Source = "fail.png";
            }

            // Kept for OKTap, which checks it for "Sorry".
            Msg = Message;
            lblMessage.Text = Message;

            // Registered with the App as subscriber and accepting any sender. The handler only
            // forwards the event under the name QR_Read_Page listens for.
            MessagingCenter.Subscribe<App>(Application.Current as App, "OnCollected", (sender) =>
            {
                MessagingCenter.Send<App>(Application.Current as App, "OnCollectedAndCancel");
            }, null);
        }

        void OKTap(System.Object sender, System.EventArgs e)
        {
            try
            {
                // Both branches build the same new MainPage, so the result is the same whatever
                // the message was.
                if (Msg.Contains("Sorry"))
                {
                    Application.Current.MainPage = new DranoLia.Views.Main.MainPage();
                }
                else
                {
                    Application.Current.MainPage = new DranoLia.Views.Main.MainPage();
                }
            }
            catch (Exception ex)
            {
                // DisplayAlert is not awaited; it shows the exception text if building or setting
                // the new MainPage throws.
                DisplayAlert("error", ex.Message, "ok");
            }
        }

        private void BackIcon_Tapped(object sender, EventArgs e)
        {
            // Replaces the root rather than popping, so the user does not go back through the
            // collect and scanner pages.
            Application.Current.MainPage = new DranoLia.Views.Main.MainPage();
        }
    }
}
