/*
 * Lets the user choose phone or email, enter that contact detail and request a one-time code, then
 * opens LoginOTPPage with an OTPModel that carries the detail. Two panels share the page:
 * EmailorPhoneChoose holds the choice, and EmailorPhoneClicked holds the entry field, with
 * phonegrid or emailgrid shown inside it. The on-screen back icon and the hardware back button
 * both return from the entry panel to the chooser first, and leave the page only from the chooser.
 * RequestOTP_Clicked uses whichever grid is visible to pick its path, checks the input, calls
 * LoginViewModel and reads its Status and MSG.
 */
using DranoLia.Models.OTP;
using DranoLia.ViewModels.Login;
using DranoLia.Views.Login.LoginOTP;
using DranoLia.Views.Main.MessagePopup;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DranoLia.Views.Login.LoginPhoneOrEmail
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPhoneOrEmailPage : ContentPage
    {
        LoginViewModel loginViewModel;

        public LoginPhoneOrEmailPage()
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
            try
            {
                // From the entry panel, back goes to the chooser instead of leaving the page.
                if (EmailorPhoneClicked.IsVisible == true)
                {
                    EmailorPhoneChoose.IsVisible = true;
                    EmailorPhoneClicked.IsVisible = false;
                }
                else
                {
                    Navigation.PopAsync();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returning true tells Xamarin.Forms the press was handled, so the page stays; from the
        /// chooser the press goes to the base behaviour.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            try
            {
                if (EmailorPhoneClicked.IsVisible == true)
                {
                    EmailorPhoneChoose.IsVisible = true;
                    EmailorPhoneClicked.IsVisible = false;
                }
                else
                {
                    return base.OnBackButtonPressed();
                }
            }
            catch (Exception)
            {
            }

            // Also reached after an exception, so a failure here keeps the page open.
            return true;
        }

        private void PhoneButton_Clicked(object sender, EventArgs e)
        {
            try
            {
                EmailorPhoneChoose.IsVisible = false;
                EmailorPhoneClicked.IsVisible = true;
                // The visible grid decides which branch RequestOTP_Clicked takes.
                phonegrid.IsVisible = true;
                emailgrid.IsVisible = false;

            }
            catch (Exception)
            {
            }
        }

        private void EmailButton_Clicked(object sender, EventArgs e)
        {
            try
            {
                EmailorPhoneChoose.IsVisible = false;
                EmailorPhoneClicked.IsVisible = true;
                phonegrid.IsVisible = false;
                emailgrid.IsVisible = true;

            }
            catch (Exception)
            {
            }
        }

        private async void RequestOTP_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (phonegrid.IsVisible)
                {
                    // The null-conditional trim turns an untouched entry into null, which the
                    // empty check then catches.
                    string phone = phEntry.Text?.Trim();
                    if (string.IsNullOrEmpty(phone))
                    {
                        await PopupNavigation.Instance.PushAsync(new MessagePopup("Invalid " + phEntry.Placeholder, "Warning"), true);
                        return;
                    }
                    else if (phone.Length < 7)
                    {
                        // Numbers shorter than seven characters get the same warning as empty
                        // ones, built from the entry's placeholder.
                        await PopupNavigation.Instance.PushAsync(new MessagePopup("Invalid " + phEntry.Placeholder, "Warning"), true);
                        return;
                    }
                    else
                    {
                        // The prefix is added after the length check, so "9123456" becomes
                        // "9599123456"; this prefixed value is both sent and stored in the
                        // OTPModel.
                        phone = "959" + phone;
                        // The request runs as an async lambda queued on the main thread, so
                        // RequestOTP_Clicked returns before the view model call finishes.
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            try
                            {

                                await loginViewModel.ExecutePhone(phone);
                                if (loginViewModel.Status == (int)Enumerations.Status.Success)
                                {
                                    OTPModel otp = new OTPModel();
                                    otp.Phone = phone;
                                    // Phone is set and Email is null; LoginOTPPage turns the null
                                    // into an empty string for the check and resends by phone
                                    // because Phone is non-empty.
                                    otp.Email = null;
                                    await PopupNavigation.Instance.PushAsync(new MessagePopup("OTP had been sent. Please check your message", "Success"), true);
                                    // Stores the raw entry text, untrimmed and without the 959
                                    // prefix, unlike otp.Phone.
                                    App.User_Phone_Number = phEntry.Text;
                                    await Navigation.PushAsync(new LoginOTPPage(otp));
                                }
                                else
                                {
                                    await PopupNavigation.Instance.PushAsync(new MessagePopup(loginViewModel.MSG, "Warning"), true);
                                }
                            }
                            catch (Exception)
                            {
                            }
                        });
                    }



                }
                else
                {
                    // Unlike the phone path, the email is neither trimmed nor format-checked; only
                    // null or empty input is rejected.
                    string email = emailEntry.Text;
                    if (string.IsNullOrEmpty(email))
                    {
                        await PopupNavigation.Instance.PushAsync(new MessagePopup("Invalid " + emailEntry.Placeholder, "Warning"), true);
                        return;
                    }
                    else
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            try
                            {

                                await loginViewModel.ExecuteEmail(email);
                                if (loginViewModel.Status == (int)Enumerations.Status.Success)
                                {
                                    OTPModel otp = new OTPModel();
                                    otp.Email = email;
                                    // A null Phone makes LoginOTPPage resend the code by email.
                                    otp.Phone = null;
                                    await PopupNavigation.Instance.PushAsync(new MessagePopup("OTP had been sent. Please check your " + emailEntry.Placeholder, "Success"), true);
                                    // Stores the untrimmed entry text, the same value sent in the
                                    // request.
                                    App.User_Email = emailEntry.Text;
                                    await Navigation.PushAsync(new LoginOTPPage(otp));
                                }
                                else
                                {
                                    await PopupNavigation.Instance.PushAsync(new MessagePopup(loginViewModel.MSG, "Warning"), true);
                                }
                            }
                            catch (Exception)
                            {
                            }
                        });
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
