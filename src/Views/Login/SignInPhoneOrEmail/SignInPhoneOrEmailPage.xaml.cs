/*
 * Offers a choice between phone and email sign-in by pushing LoginPage or LoginEmailPage onto the
 * navigation stack, and the back icon pops this page.
 */
using System;
using DranoLia.ViewModels.Login;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DranoLia.Views.Login.SignInPhoneOrEmail
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SignInPhoneOrEmailPage : ContentPage
    {
        LoginViewModel loginViewModel;
        public SignInPhoneOrEmailPage()
        {
            InitializeComponent();
            try
            {
                BindingContext = loginViewModel = new LoginViewModel();

            }
            catch (Exception)
            {
            }
        }

        private void BackIcon_Tapped(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        private async void PhoneButton_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Phone sign-in goes to LoginPage; navigation exceptions are swallowed here and in
                // the email handler.
                await Navigation.PushAsync(new LoginPage());
            }
            catch (Exception)
            {
            }
        }

        private async void EmailButton_Clicked(object sender, EventArgs e)
        {
            try
            {
                await Navigation.PushAsync(new Login.LoginEmail.LoginEmailPage());
            }
            catch (Exception)
            {
            }
        }
    }
}
