/*
 * Collects a six-digit one-time code across six entry boxes, checks it through LoginViewModel and
 * moves to the next screen. The constructor takes the OTPModel built by the previous page, shows
 * its phone number and starts a one-minute countdown. While the countdown runs, the verify button
 * is enabled and the resend controls are hidden; when it runs out, the button is disabled and the
 * resend controls appear. Each box handler strips non-digits and sets the cursor position of a
 * neighbouring box. Verifying and resending both branch on the shared App.FotgotPassword flag,
 * which picks between the sign-up path and the password-reset path.
 */
using DranoLia.Models.OTP;
using DranoLia.ViewModels.Login;
using DranoLia.Views.Login.ResetPassword;
using DranoLia.Views.Main.MessagePopup;
using DranoLia.Views.TandC;
using Rg.Plugins.Popup.Services;
using System;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DranoLia.Views.Login.LoginOTP
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginOTPPage : ContentPage
    {
        /// <summary>
        /// Shared by every timer callback started through TimerStart, and set back to 60 on each
        /// start.
        /// </summary>
        public int secondsRemaining = 60;
        LoginViewModel loginViewModel;
        private int CounterTime;
        /// <summary>
        /// Replaced in the constructor by the model passed in; the previous page sets whichever of
        /// Phone or Email it did not use to null.
        /// </summary>
        private OTPModel otpmodel = new OTPModel();
        public LoginOTPPage(OTPModel otp)
        {
            InitializeComponent();
            try
            {
                BindingContext = loginViewModel = new LoginViewModel();
                otpmodel = otp;
                // When the code was requested by email, Phone is null, so the label reads just
                // "Sent to +".
                PhNumberLbl.Text = "Sent to +" + otpmodel.Phone;
                TimerStart();
            }
            catch (Exception)
            {
            }
        }

        private void TimerStart()
        {
            secondsRemaining = 60;
            // The callback runs once per second; returning true keeps the timer running and
            // returning false stops it.
            Device.StartTimer(TimeSpan.FromSeconds(1), () =>
            {

                secondsRemaining--;
                if (secondsRemaining > -1)
                {
                    // The count drops before it is shown, so the first tick shows 0:59 (59 / 60 =
                    // 0 and 59 % 60 = 59), and the sixtieth tick shows 0:00.
                    OTPTimer.Text = string.Format("{0}:{1:00}", secondsRemaining / 60, secondsRemaining % 60);
                    ButtonClick.IsEnabled = true;
                    ButtonClick.BackgroundColor = Color.FromHex("#AF0001");
                    ResendClickLbl.IsVisible = false;
                    lblOTP.IsVisible = false;
                    return true;
                }
                // Reached on the tick that takes the count to -1, about 61 seconds after the
                // start; the timer then stops.
                ResendClickLbl.IsVisible = true;
                lblOTP.IsVisible = true;
                ButtonClick.IsEnabled = false;
                ButtonClick.BackgroundColor = Color.LightGray;

                return false;
            });
        }

        private void box1_TextChanged(object sender, TextChangedEventArgs e)
        {
            // An empty value also fails this pattern, so clearing a box runs Replace and assigns
            // an empty string again.
            if (!Regex.IsMatch(e.NewTextValue, "^[0-9]+$", RegexOptions.IgnoreCase))
            {
                (sender as Controls.CustomEntry).Text = Regex.Replace(e.NewTextValue, "[^0-9]", string.Empty);
            }
            // Tests the raw new value, not the stripped text, so a single non-digit keystroke
            // still counts as length one.
            if (e.NewTextValue.Length == 1)
            {
                box2.CursorPosition = 1;
            }
        }
        private void box2_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!Regex.IsMatch(e.NewTextValue, "^[0-9]+$", RegexOptions.IgnoreCase))
            {
                (sender as Controls.CustomEntry).Text = Regex.Replace(e.NewTextValue, "[^0-9]", string.Empty);
            }
            // A single character sets the cursor position on the next box; an empty value sets it
            // on the previous box.
            if (e.NewTextValue.Length == 1)
            {
                box3.CursorPosition = 1;
            }
            else if (e.NewTextValue == "")
            {
                box1.CursorPosition = 2;
            }
        }
        private void box3_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!Regex.IsMatch(e.NewTextValue, "^[0-9]+$", RegexOptions.IgnoreCase))
            {
                (sender as Controls.CustomEntry).Text = Regex.Replace(e.NewTextValue, "[^0-9]", string.Empty);
            }
            if (e.NewTextValue.Length == 1)
            {
                box4.CursorPosition = 1;
            }
            else if (e.NewTextValue == "")
            {
                box2.CursorPosition = 2;
            }
        }

        private void box4_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!Regex.IsMatch(e.NewTextValue, "^[0-9]+$", RegexOptions.IgnoreCase))
            {
                (sender as Controls.CustomEntry).Text = Regex.Replace(e.NewTextValue, "[^0-9]", string.Empty);
            }
            if (e.NewTextValue.Length == 1)
            {
                box5.CursorPosition = 1;
            }
            else if (e.NewTextValue == "")
            {
                box3.CursorPosition = 2;
            }
        }

        private void box5_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!Regex.IsMatch(e.NewTextValue, "^[0-9]+$", RegexOptions.IgnoreCase))
            {
                (sender as Controls.CustomEntry).Text = Regex.Replace(e.NewTextValue, "[^0-9]", string.Empty);
            }
            if (e.NewTextValue.Length == 1)
            {
                box6.CursorPosition = 1;
            }
            else if (e.NewTextValue == "")
            {
                box4.CursorPosition = 2;
            }
        }
        private void box6_TextChanged(object sender, TextChangedEventArgs e)
        {

            if (!Regex.IsMatch(e.NewTextValue, "^[0-9]+$", RegexOptions.IgnoreCase))
            {
                (sender as Controls.CustomEntry).Text = Regex.Replace(e.NewTextValue, "[^0-9]", string.Empty);
            }
            if (e.NewTextValue.Length == 1)
            {
                // The last box has no next box, so it sets its own cursor position.
                box6.CursorPosition = 1;
            }
            else if (e.NewTextValue == "")
            {
                box5.CursorPosition = 2;
            }
        }

        private async void BackIcon_Tapped(object sender, EventArgs e)
        {
            try
            {
                await Navigation.PopAsync();
            }
            catch (Exception)
            {
            }
        }

        private void Button_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The check runs as an async lambda queued on the main thread, so Button_Clicked
                // returns before it finishes, and the inner catch swallows its exceptions.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    try
                    {

                        OTPModel enteredOtp = new OTPModel();
                        enteredOtp.Phone = otpmodel.Phone;
                        enteredOtp.Email = otpmodel.Email;
                        // The check request gets an empty string in place of the contact field
                        // that the previous page left null.
                        if (otpmodel.Phone == null)
                        {
                            enteredOtp.Phone = "";
                        }
                        if (otpmodel.Email == null)
                        {
                            enteredOtp.Email = "";
                        }
                        // Concatenation treats a null box Text as empty, so missing digits give a
                        // shorter code rather than an exception.
                        enteredOtp.OTP = (box1.Text + box2.Text + box3.Text + box4.Text + box5.Text + box6.Text).Trim();
                        await loginViewModel.ExecuteOTPCheck(enteredOtp);
                        // ExecuteOTPCheck reports its outcome through Status and MSG on the view
                        // model rather than through a return value.
                        if (loginViewModel.Status == (int)Enumerations.Status.Success)
                        {
                            // Zero means the sign-up path; any other value leads to resetting the
                            // password, and the flag is then cleared back to zero.
                            if (App.FotgotPassword == 0)
                            {
                                await Navigation.PushAsync(new TermsAndConditions(enteredOtp));
                            }
                            else
                            {
                                await Navigation.PushAsync(new ResetPasswordPage(enteredOtp));
                                App.FotgotPassword = 0;
                            }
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
            catch (Exception)
            {
            }
        }

        private void Resend_Clicked(object sender, EventArgs e)
        {
            // Restarting the countdown enables the verify button and hides the resend controls
            // again on its first tick.
            TimerStart();
            box1.Text = string.Empty;
            box2.Text = string.Empty;
            box3.Text = string.Empty;
            box4.Text = string.Empty;
            box5.Text = string.Empty;
            box6.Text = string.Empty;
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    // Resending mirrors the first request: by phone when Phone is non-empty,
                    // otherwise by email, or through the NRC-based forgot-password request when
                    // the flag is set.
                    if (App.FotgotPassword == 0)
                    {
                        if (!string.IsNullOrEmpty(otpmodel.Phone))
                        {
                            await loginViewModel.ExecutePhone(otpmodel.Phone);
                        }
                        else
                        {
                            await loginViewModel.ExecuteEmail(otpmodel.Email);
                        }

                    }
                    else
                    {
                        await loginViewModel.ExecuteForgetPassword(otpmodel.NRC);
                    }
                    // Success shows a fixed confirmation; any other status shows the view model's
                    // MSG as a warning.
                    if (loginViewModel.Status == (int)Enumerations.Status.Success)
                    {

                        await PopupNavigation.Instance.PushAsync(new MessagePopup("OTP had been sent. Please check", "Success"), true);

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
