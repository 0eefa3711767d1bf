/*
 * Code-behind for an email and password login page that keeps the password box's masking, its
 * three icons and the login button in step with what the user types and taps. A new LoginViewModel
 * is the binding context, and the page code itself handles only visibility and navigation. The
 * password area shows one of three views: passwordIcon while the field is empty,
 * Hide_Password_Layout while the text is masked, and Show_Password_Layout while it is revealed.
 * PasswordControl records the user's reveal choice, so the text-changed handler can reapply it on
 * each keystroke. The remaining taps push or pop pages on the navigation stack.
 */
using System;
using System.Net.Http.Headers;
using Xamarin.Forms;
using DranoLia.ViewModels.Login;
using DranoLia.Services;
using DranoLia.Models;
using DranoLia.Views.Login.ResetPassword;

using Plugin.CrossPlatformTintedImage.Abstractions;
using Acr.UserDialogs;
using static Xamarin.Essentials.Platform;
using System.Net.Mail;
using Plugin.CrossPlatformTintedImage;

using XF.Material;
using XF.Material.Forms.UI.Dialogs.Configurations;
using XF.Material.Forms.UI.Dialogs;

using DranoLia.ViewModels;
using Plugin.CurrentActivity;
using Xamarin.Essentials;
using Lottie.Forms;
using DranoLia.Views.Login.LoginPhoneOrEmail;
using DranoLia.Views.Login.Forgot;

namespace DranoLia.Views.Login.LoginEmail
{
    [Xamarin.Forms.Xaml.XamlCompilation(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class LoginEmailPage : ContentPage
    {
        #region LoginEmailPage Definitions
        /// <summary>
        /// Assigned together with BindingContext in the constructor, so XAML bindings and this
        /// field refer to one view model instance.
        /// </summary>
        LoginViewModel loginViewModel;
        /// <summary>
        /// True only after HidePasswordTapped reveals the text; ShowPasswordTapped, or emptying the
        /// field from a single character, sets it back to false.
        /// </summary>
        bool PasswordControl=false;
        #endregion

        #region LoginEmailPage Constructor
        public LoginEmailPage()
        {
            InitializeComponent();
            this.BindingContext = loginViewModel = new LoginViewModel();
            // Chooses the starting icon set: text already present at load shows the masked-state
            // layout, otherwise only the empty-field icon shows.
            if (pwdEntry.Text !="")
            {
                passwordIcon.IsVisible = false;
                Show_Password_Layout.IsVisible = false;
                Hide_Password_Layout.IsVisible = true;
            }
            else
            {
                passwordIcon.IsVisible = true;
                Show_Password_Layout.IsVisible = false;
                Hide_Password_Layout.IsVisible = false;
            }
        }
        #endregion

        #region LoginEmailPage BackIcon_Tapped
        private void BackIcon_Tapped(object sender, EventArgs e)
        {
            // Returns to the page beneath this one; the returned task is not awaited.
            Navigation.PopAsync();
        }
        #endregion

        /// <summary>
        /// Handler for the layout that is visible while text is revealed: it masks the text again,
        /// swaps to the Hide layout and clears the reveal flag.
        /// </summary>
        private void ShowPasswordTapped(object sender, EventArgs e)
        {
            try
            {
                pwdEntry.IsPassword = true;
                passwordIcon.IsVisible = false;
                Hide_Password_Layout.IsVisible = true;
                Show_Password_Layout.IsVisible = false;
                PasswordControl = false;
            }
            catch (Exception ex)
            {
                
            }
        }

        /// <summary>
        /// Opposite of ShowPasswordTapped: it unmasks the text, swaps to the Show layout and
        /// records the reveal choice so later keystrokes keep it.
        /// </summary>
        private void HidePasswordTapped(object sender, EventArgs e)
        {
            try
            {
                pwdEntry.IsPassword = false;
                passwordIcon.IsVisible = false;
                Hide_Password_Layout.IsVisible = false;
                Show_Password_Layout.IsVisible = true;
                PasswordControl = true;
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// The login button stays enabled only while both fields hold text; pwdEntry_TextChanged
        /// applies the same rule when the password changes.
        /// </summary>
        private void phEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!string.IsNullOrEmpty(phEntry.Text) && !string.IsNullOrEmpty(pwdEntry.Text))
            {
                loginBtn.IsEnabled = true;
            }
            else
            {
                loginBtn.IsEnabled = false;
            }
        }




        private void pwdEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // A null OldTextValue is handled separately below; otherwise the old length
                // decides whether the field has just been emptied.
                if (e.OldTextValue != null)
                {
                    int count = e.OldTextValue.Length;
                    if (!string.IsNullOrEmpty(pwdEntry.Text))
                    {
                        // Typing never overrides the user's choice: a revealed field stays
                        // revealed, and anything else is masked.
                        if (PasswordControl == true)
                        {
                            pwdEntry.IsPassword = false;
                            Hide_Password_Layout.IsVisible = false;
                            Show_Password_Layout.IsVisible = true;
                        }
                        else
                        {
                            // Both branches mask the text. When the cursor sits at the start, it
                            // is also moved to position 1, just after the first character.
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
                        // With a non-empty password, the button depends only on the email field.
                        loginBtn.IsEnabled = !string.IsNullOrEmpty(phEntry.Text);

                    }
                    else
                    {
                        // Example: old text "a" becomes "", so count is 1 and the page returns to
                        // its empty state, including resetting the reveal choice.
                        if (count <= 1)
                        {
                            passwordIcon.IsVisible = true;
                            Show_Password_Layout.IsVisible = false;
                            Hide_Password_Layout.IsVisible = false;
                            loginBtn.IsEnabled = false;
                            PasswordControl = false;
                        }
                        else
                        {
                            // Several characters removed at once keep the current reveal choice
                            // and its matching layout.
                            if (PasswordControl == true)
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
                    // Same handling as the branch above, except that the cursor is not moved when
                    // masking at position 0.
                    if (!string.IsNullOrEmpty(pwdEntry.Text))
                    {
                        if (PasswordControl == true)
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
                        // Empty field with no previous value: only the placeholder icon shows and
                        // login is disabled, but PasswordControl is left as it was.
                        passwordIcon.IsVisible = true;
                        Show_Password_Layout.IsVisible = false;
                        Hide_Password_Layout.IsVisible = false;
                        loginBtn.IsEnabled = false;
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }


        private async void SignUp_Tapped(object sender, EventArgs e)
        {
            // Each tap pushes a fresh page instance onto the navigation stack.
            await Navigation.PushAsync(new LoginPhoneOrEmailPage());
        }

        private async void Forgot_Tapped(object sender, EventArgs e)
        {
            // Opens a new ForgotPage above this one; back navigation there returns here.
            await Navigation.PushAsync(new ForgotPage());
        }
    }
}
