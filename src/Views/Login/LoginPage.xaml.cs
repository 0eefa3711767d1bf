/*
 * Drives the login screen's password field through three visual states: empty (passwordIcon shown,
 * both toggle layouts hidden), masked (IsPassword set, Hide_Password_Layout shown) and revealed
 * (IsPassword cleared, Show_Password_Layout shown). The two tap handlers switch between masked and
 * revealed and record the choice in PasswordControl. pwdEntry_TextChanged reads that flag on each
 * edit, so typing keeps the chosen mode. Both text handlers enable loginBtn only while phEntry and
 * pwdEntry each hold text. The remaining handlers pop this page or push the sign-up and
 * forgot-password pages.
 */
using System;
using DranoLia.ViewModels.Login;
using DranoLia.Views.Login.Forgot;
using DranoLia.Views.Login.LoginPhoneOrEmail;
using DranoLia.Views.MemberDashboard;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Net.Http;
using Xamarin.Essentials;
using System.Net.Sockets;
using DranoLia.Views.Register;
using Newtonsoft.Json;
using ZXing.Net.Mobile.Forms;
using Acr.UserDialogs;
using DranoLia.Controls;
using DranoLia.Services.Settings;

namespace DranoLia.Views.Login
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : ContentPage
    {
        /// <summary>
        /// Created in the constructor and set as BindingContext, so the XAML bindings resolve
        /// against it.
        /// </summary>
        LoginViewModel loginViewModel; 
        /// <summary>
        /// True while the password is shown as plain text; set by HidePasswordTapped, cleared by
        /// ShowPasswordTapped and when the field is emptied from a one-character value.
        /// </summary>
        bool PasswordControl;
        public LoginPage()
        {
            InitializeComponent();
            BindingContext = loginViewModel = new LoginViewModel();            
            // Any Text other than the exact empty string starts in the masked state; only "" shows
            // passwordIcon with neither toggle layout.
            if (pwdEntry.Text!="")
            {
                passwordIcon.IsVisible = false;
                Show_Password_Layout.IsVisible = false;
                Hide_Password_Layout.IsVisible = true;
            }
            else {
                passwordIcon.IsVisible = true;
                Show_Password_Layout.IsVisible = false;
                Hide_Password_Layout.IsVisible = false;
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }

        void BackIcon_Tapped(System.Object sender, System.EventArgs e)
        {
            Navigation.PopAsync();
        }
        /// <summary>
        /// Switches to the masked state; exceptions from the view updates are swallowed.
        /// </summary>
        void ShowPasswordTapped(object sender, EventArgs e) {
            try
            {
                pwdEntry.IsPassword = true;
                passwordIcon.IsVisible = false;
                Hide_Password_Layout.IsVisible = true;
                Show_Password_Layout.IsVisible = false;
                PasswordControl = false;
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Switches to the revealed state and records it, so later edits keep the text visible.
        /// </summary>
        void HidePasswordTapped(object sender, EventArgs e) {
            try
            {
                pwdEntry.IsPassword = false;
                passwordIcon.IsVisible = false;
                Hide_Password_Layout.IsVisible = false;
                Show_Password_Layout.IsVisible = true;
                PasswordControl = true;
            }
            catch (Exception)
            {
            }
        }
        void phEntry_TextChanged(object sender, Xamarin.Forms.TextChangedEventArgs e)
        {
            // Login is allowed only when both fields are non-empty; pwdEntry_TextChanged applies
            // the same rule from its side.
            if (!string.IsNullOrEmpty(phEntry.Text) && !string.IsNullOrEmpty(pwdEntry.Text))
            {
                loginBtn.IsEnabled = true;
            }
            else {
                loginBtn.IsEnabled = false;
            }
        }
        void pwdEntry_TextChanged(object sender, Xamarin.Forms.TextChangedEventArgs e)
        {
            try
            {
                // A null OldTextValue takes the else branch, which sets the state from the new
                // text alone; otherwise the old length decides what an emptied field means.
                if (e.OldTextValue != null)
                {
                    int count = e.OldTextValue.Length;
                    if (!string.IsNullOrEmpty(pwdEntry.Text))
                    {

                        // Non-empty text keeps whichever mode PasswordControl records, so typing
                        // never flips a revealed password back to masked.
                        if (PasswordControl)
                        {
                            pwdEntry.IsPassword = false;
                            Hide_Password_Layout.IsVisible = false;
                            Show_Password_Layout.IsVisible = true;
                        }
                        else
                        {
                            // When the cursor reads 0 after the edit, it is also set to 1 as the
                            // field is masked; any other position is only masked.
                            if (pwdEntry.CursorPosition == 0)
                            {
                                pwdEntry.IsPassword = true;
                                pwdEntry.CursorPosition = 1;
                                Show_Password_Layout.IsVisible = false;
                                Hide_Password_Layout.IsVisible = true;
                               
                            }
                            else
                            {
                                pwdEntry.IsPassword = true;
                                Show_Password_Layout.IsVisible = false;
                                Hide_Password_Layout.IsVisible = true;
                            }
                        }

                        passwordIcon.IsVisible = false;
                        loginBtn.IsEnabled = !string.IsNullOrEmpty(phEntry.Text);
                    }
                    else
                    {
                        // Emptied from one character (e.g. "a" to "") resets to the empty state
                        // and forgets the revealed choice; emptied from a longer value (e.g. "abc"
                        // cleared at once) keeps the current mode's layout and leaves loginBtn
                        // following phEntry alone.
                        if (count <= 1)
                        {
                            passwordIcon.IsVisible = true;
                            Show_Password_Layout.IsVisible = false;
                            Hide_Password_Layout.IsVisible = false;
                            loginBtn.IsEnabled = false;
                            PasswordControl = false;
                        }
                        else {
                            if (PasswordControl)
                            {
                                pwdEntry.IsPassword = false;
                                Hide_Password_Layout.IsVisible = false;
                                Show_Password_Layout.IsVisible = true;
                            }
                            else
                            {
                                pwdEntry.IsPassword = true;
                                Show_Password_Layout.IsVisible = false;
                                Hide_Password_Layout.IsVisible = true;
                            }
                            passwordIcon.IsVisible = false;
                            loginBtn.IsEnabled = !string.IsNullOrEmpty(phEntry.Text);
                        }
                       
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(pwdEntry.Text))
                    {
                        if (PasswordControl)
                        {
                            pwdEntry.IsPassword = false;
                            Hide_Password_Layout.IsVisible = false;
                            Show_Password_Layout.IsVisible = true;
                        }
                        else
                        {
                            if (pwdEntry.CursorPosition == 0)
                            {
                                pwdEntry.IsPassword = true;
                                Show_Password_Layout.IsVisible = false;
                                Hide_Password_Layout.IsVisible = true;
                            }
                            else
                            {
                                pwdEntry.IsPassword = true;
                                Show_Password_Layout.IsVisible = false;
                                Hide_Password_Layout.IsVisible = true;
                            }
                        }
                        
                        passwordIcon.IsVisible = false;
                        loginBtn.IsEnabled = !string.IsNullOrEmpty(phEntry.Text);
                    }
                    else
                    {
                        passwordIcon.IsVisible = true;
                        Show_Password_Layout.IsVisible = false;
                        Hide_Password_Layout.IsVisible = false;
                        loginBtn.IsEnabled = false;
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Sign-up starts on LoginPhoneOrEmailPage, pushed on the current navigation stack.
        /// </summary>
        async void SignUp_Tapped(System.Object sender, System.EventArgs e)
        {
            await Navigation.PushAsync(new LoginPhoneOrEmailPage());
        }
        /// <summary>
        /// The forgot-password flow opens ForgotPage on the same stack.
        /// </summary>
        async void Forgot_Tapped(System.Object sender, System.EventArgs e)
        {
            await Navigation.PushAsync(new ForgotPage());
        }
    }
}
