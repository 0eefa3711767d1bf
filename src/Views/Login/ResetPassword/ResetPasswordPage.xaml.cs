/*
 * Drives a password change or reset screen with old, new and confirm entries, where each entry has
 * a bindable bool whose change callback swaps that entry's eye icon. The text-changed handlers
 * switch between a show/hide toggle and a static icon. For the new and confirm entries they also
 * colour the text green or red against one rule: six or more characters, a letter and a digit. On
 * submit the page checks both new entries, fills the OTP model, awaits
 * LoginViewModel.ExecuteResetPassword and reads Status and MSG from it. The old-password frame
 * shows only when OTP.ChangePassword is 1, which is forced when no model is passed in.
 */
using DranoLia.ViewModels.Login;
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Text.RegularExpressions;
using DranoLia.Views.Main.MessagePopup;

namespace DranoLia.Views.Login.ResetPassword
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ResetPasswordPage : ContentPage
    {
        /// <summary>
        /// View model that is also the page's BindingContext; after ExecuteResetPassword its Status
        /// and MSG hold the result that Button_Clicked reports.
        /// </summary>
        LoginViewModel loginview;
        Regex Rx;

        /// <summary>
        /// Defaults to true; when this changes, the callback picks the hide image for true and the
        /// show image for false.
        /// </summary>
        public static readonly BindableProperty IsPasswordProperty_Old =
     BindableProperty.Create("IsPassword_Old", typeof(bool),
     typeof(ResetPasswordPage), true, BindingMode.OneWay, propertyChanged: IsPasswordPropertyChanged_Old);
        public bool IsPassword_Old
        {
            get { return (bool)GetValue(IsPasswordProperty_Old); }
            set { SetValue(IsPasswordProperty_Old, value); }
        }

        public static readonly BindableProperty IsPasswordProperty_New =
     BindableProperty.Create("IsPassword_New", typeof(bool),
     typeof(ResetPasswordPage), true, BindingMode.OneWay, propertyChanged: IsPasswordPropertyChanged_New);
        public bool IsPassword_New
        {
            get { return (bool)GetValue(IsPasswordProperty_New); }
            set { SetValue(IsPasswordProperty_New, value); }
        }

        public static readonly BindableProperty IsPasswordProperty_Confirm =
    BindableProperty.Create("IsPassword_Confirm", typeof(bool),
    typeof(ResetPasswordPage), true, BindingMode.OneWay, propertyChanged: IsPasswordPropertyChanged_Confirm);
        public bool IsPassword_Confirm
        {
            get { return (bool)GetValue(IsPasswordProperty_Confirm); }
            set { SetValue(IsPasswordProperty_Confirm, value); }
        }

        /// <summary>
        /// Starts as a fresh model and is replaced by the constructor argument when one is given,
        /// so the submit step always has a non-null model to fill.
        /// </summary>
        Models.OTP.OTPModel OTP = new Models.OTP.OTPModel();

        /// <summary>
        /// Image file names used by the three change callbacks: the "hide" image marks a masked
        /// field and the "show" image an unmasked one.
        /// </summary>
        private const string imageEyePassaword = "showpassword_outline.png";
        private const string imageEyeOffPassaword = "hidepassword_outline.png";

        /// <summary>
        /// A null otp means change-password mode, with ChangePassword set to 1; a supplied otp
        /// keeps its own ChangePassword, which alone decides whether the old-password frame is
        /// shown.
        /// </summary>
        public ResetPasswordPage(Models.OTP.OTPModel otp = null)
        {
            InitializeComponent();
            try
            {
                BindingContext = loginview = new LoginViewModel();

                // Both rule labels start hidden and are only revealed by Password_TextChanged.
                warningLbl.IsVisible = false;

                confirmLbl.IsVisible = false;

                if (otp == null)
                {
                    OTP.ChangePassword = 1;
                }
                else
                {
                    OTP = otp;
                }

                // Any value other than 1, such as 0 from a supplied model, hides the old-password
                // frame, although its text is still sent on submit.
                if (OTP.ChangePassword == 1)
                {
                    OldPasswordFrame.IsVisible = true;
                }
                else
                {
                    OldPasswordFrame.IsVisible = false;
                }
            }
            catch (Exception) { }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Gives the three entries the page as their binding context, so any bindings inside
            // them resolve against the IsPassword_* properties rather than the view model.
            OldPassword.BindingContext = this;
            Password.BindingContext = this;
            ConfirmPassword.BindingContext = this;

            // Toggles are hidden on every appearance and come back only once the matching
            // text-changed handler sees text.
            OldPass_ShowHide_Layout.IsVisible = false;
            NewPass_ShowHide_Layout.IsVisible = false;
            ConfirmPass_ShowHide_Layout.IsVisible = false;
        }

        private static void IsPasswordPropertyChanged_Old(BindableObject bindable, object oldValue, object newValue)
        {
            // Runs for the old field's property only; the New and Confirm callbacks do the same
            // for their own eye images.
            var page = (ResetPasswordPage)bindable;
            if (page == null) return;
            var value = (bool)newValue;
            // true (masked) shows the hide image, false shows the show image.
            page.OldPass_ShowHide.Source = new FileImageSource() { File = value ? imageEyeOffPassaword : imageEyePassaword };
        }

        private static void IsPasswordPropertyChanged_New(BindableObject bindable, object oldValue, object newValue)
        {
            var page = (ResetPasswordPage)bindable;
            if (page == null) return;
            var value = (bool)newValue;
            page.NewPass_ShowHide.Source = new FileImageSource() { File = value ? imageEyeOffPassaword : imageEyePassaword };
        }

        private static void IsPasswordPropertyChanged_Confirm(BindableObject bindable, object oldValue, object newValue)
        {
            var page = (ResetPasswordPage)bindable;
            if (page == null) return;
            var value = (bool)newValue;
            page.ConfirmPass_ShowHide.Source = new FileImageSource() { File = value ? imageEyeOffPassaword : imageEyePassaword };
        }

        /// <summary>
        /// Shows the toggle whenever the field has text or on a first change with no previous text.
        /// It hides the toggle and restores the static icon only when the field becomes empty from
        /// at most one character, for example "a" to "". Clearing "abc" in one step leaves the
        /// toggle visible.
        /// </summary>
        private void OldPassword_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (e.OldTextValue != null)
                {
                    int txtLength = e.OldTextValue.Length;

                    if (string.IsNullOrEmpty(OldPassword.Text))
                    {
                        if (txtLength <= 1)
                        {
                            OldPass_ShowHide_Layout.IsVisible = false;
                            Old_pwd_icon.IsVisible = true;

                            // On that reset the field is forced back to masked, so the next text
                            // typed starts hidden.
                            if (IsPassword_Old)
                            {
                                //NO Anything
                            }
                            else
                            {
                                // Flips false to true, which fires IsPasswordPropertyChanged_Old
                                // and restores the hide image.
                                IsPassword_Old = !IsPassword_Old;
                            }
                        }
                        else
                        {
                            OldPass_ShowHide_Layout.IsVisible = true;
                            Old_pwd_icon.IsVisible = false;
                        }
                    }
                    else
                    {
                        OldPass_ShowHide_Layout.IsVisible = true;
                        Old_pwd_icon.IsVisible = false;
                    }
                }
                else
                {
                    OldPass_ShowHide_Layout.IsVisible = true;
                    Old_pwd_icon.IsVisible = false;
                }
            }
            catch (Exception) { }
        }

        //Show Hide Old Password Tap
        private void ShowHide_Old_PasswordTapped(object sender, EventArgs e)
        {
            try
            {
                // Each tap flips masking, and the property-change callback swaps the eye image to
                // match.
                IsPassword_Old = !IsPassword_Old;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Besides the toggle handling shared with the old field, this checks the rule on every
        /// non-empty change. "abc123" matches all three patterns and turns green with confirmLbl
        /// shown. "abcdef" has no digit and turns red with warningLbl shown.
        /// </summary>
        private void Password_TextChanged(object sender, TextChangedEventArgs e)
        {
            Regex rx_6_or_more = new Regex(@".{6,}");

            Regex rx_a_to_z = new Regex(@"[a-zA-Z]+");

            Regex rx_0_to_9 = new Regex(@"[0-9]+");

            try
            {
                if (e.OldTextValue != null)
                {
                    int txtLength = e.OldTextValue.Length;

                    if (string.IsNullOrEmpty(Password.Text))
                    {
                        if (txtLength <= 1)
                        {
                            NewPass_ShowHide_Layout.IsVisible = false;
                            New_pwd_icon.IsVisible = true;
                            // Emptying the field also hides both rule labels, so no stale verdict
                            // remains.
                            warningLbl.IsVisible = false;

                            confirmLbl.IsVisible = false;

                            if (IsPassword_New)
                            {
                                //NO Anything
                            }
                            else
                            {
                                IsPassword_New = !IsPassword_New;
                            }
                        }
                        else
                        {
                            NewPass_ShowHide_Layout.IsVisible = true;
                            New_pwd_icon.IsVisible = false;
                        }
                    }
                    else
                    {
                        // All three patterns must match; ".{6,}" counts any six characters, so
                        // symbols count towards the length.
                        if (rx_6_or_more.IsMatch(Password.Text) && rx_a_to_z.IsMatch(Password.Text) && rx_0_to_9.IsMatch(Password.Text))
                        {
                            Password.TextColor = Color.Green;

                            warningLbl.IsVisible = false;
                            confirmLbl.IsVisible = true;
                        }
                        else
                        {
                            Password.TextColor = Color.Red;

                            warningLbl.IsVisible = true;
                            confirmLbl.IsVisible = false;
                        }

                        NewPass_ShowHide_Layout.IsVisible = true;
                        New_pwd_icon.IsVisible = false;
                    }
                }
                else
                {
                    // First change, with no previous text: the same rule check runs directly.
                    if (rx_6_or_more.IsMatch(Password.Text) && rx_a_to_z.IsMatch(Password.Text) && rx_0_to_9.IsMatch(Password.Text))
                    {
                        Password.TextColor = Color.Green;

                        warningLbl.IsVisible = false;
                        confirmLbl.IsVisible = true;
                    }
                    else
                    {
                        Password.TextColor = Color.Red;

                        warningLbl.IsVisible = true;
                        confirmLbl.IsVisible = false;
                    }

                    NewPass_ShowHide_Layout.IsVisible = true;
                    New_pwd_icon.IsVisible = false;
                }

            }
            catch (Exception) { }
        }

        //Show Hide Password Tap
        private void ShowHide_New_PasswordTapped(object sender, EventArgs e)
        {
            try
            {
                // Flipping the new field's mask fires IsPasswordPropertyChanged_New to update its
                // icon.
                IsPassword_New = !IsPassword_New;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Same shape as Password_TextChanged, but the rule only colours this field's text; the
        /// warning and confirm labels are left to the new-password handler.
        /// </summary>
        private void ConfirmPassword_TextChanged(object sender, TextChangedEventArgs e)
        {
            Regex rx_6_or_more = new Regex(@".{6,}");

            Regex rx_a_to_z = new Regex(@"[a-zA-Z]+");

            Regex rx_0_to_9 = new Regex(@"[0-9]+");

            try
            {
                if (e.OldTextValue != null)
                {
                    int txtLength = e.OldTextValue.Length;

                    if (string.IsNullOrEmpty(ConfirmPassword.Text))
                    {
                        if (txtLength <= 1)
                        {
                            ConfirmPass_ShowHide_Layout.IsVisible = false;
                            Confirm_pwd_icon.IsVisible = true;

                            if (IsPassword_Confirm)
                            {
                                //NO Anything
                            }
                            else
                            {
                                IsPassword_Confirm = !IsPassword_Confirm;
                            }
                        }
                        else
                        {
                            ConfirmPass_ShowHide_Layout.IsVisible = true;
                            Confirm_pwd_icon.IsVisible = false;
                        }
                    }
                    else
                    {
                        // Colouring here checks the rule only; whether it equals the new password
                        // is checked later in Button_Clicked.
                        if (rx_6_or_more.IsMatch(ConfirmPassword.Text) && rx_a_to_z.IsMatch(ConfirmPassword.Text) && rx_0_to_9.IsMatch(ConfirmPassword.Text))
                        {
                            ConfirmPassword.TextColor = Color.Green;
                        }
                        else
                        {
                            ConfirmPassword.TextColor = Color.Red;
                        }

                        ConfirmPass_ShowHide_Layout.IsVisible = true;
                        Confirm_pwd_icon.IsVisible = false;
                    }
                }
                else
                {
                    if (rx_6_or_more.IsMatch(ConfirmPassword.Text) && rx_a_to_z.IsMatch(ConfirmPassword.Text) && rx_0_to_9.IsMatch(ConfirmPassword.Text))
                    {
                        ConfirmPassword.TextColor = Color.Green;
                    }
                    else
                    {
                        ConfirmPassword.TextColor = Color.Red;
                    }

                    ConfirmPass_ShowHide_Layout.IsVisible = true;
                    Confirm_pwd_icon.IsVisible = false;
                }
            }
            catch (Exception) { }
        }

        //Show Hide Password Tap
        private void ShowHide_Confirm_PasswordTapped(object sender, EventArgs e)
        {
            try
            {
                // Flipping the confirm field's mask fires IsPasswordPropertyChanged_Confirm to
                // update its icon.
                IsPassword_Confirm = !IsPassword_Confirm;
            }
            catch (Exception) { }
        }
        private async void BackIcon_Tapped(object sender, EventArgs e)
        {
            try
            {
                // Returns to the previous page on the navigation stack; any failure is swallowed.
                await Navigation.PopAsync();
            }
            catch (Exception) { }
        }

        private void Button_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Validation and the reset call run on the main thread because they push popups
                // and replace MainPage.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    try
                    {
                        Regex rx_6_or_more = new Regex(@".{6,}");

                        Regex rx_a_to_z = new Regex(@"[a-zA-Z]+");

                        Regex rx_0_to_9 = new Regex(@"[0-9]+");

                        // Checks run in a fixed order: letter, digit, match, length. "abc12" twice
                        // passes the first three and fails on length. Null text becomes "" here
                        // and fails, so the later checks never see null.
                        if (!rx_a_to_z.IsMatch(Password.Text ?? "") || !rx_a_to_z.IsMatch(ConfirmPassword.Text ?? ""))
                        {
                            await PopupNavigation.Instance.PushAsync(new MessagePopup("Your password must contain at least one letter!", "Warning!"), true);
                            return;
                        }

                        else if (!rx_0_to_9.IsMatch(Password.Text) || !rx_0_to_9.IsMatch(ConfirmPassword.Text))
                        {
                            await PopupNavigation.Instance.PushAsync(new MessagePopup("Your password must contain at least one number!", "Warning!"), true);
                            return;
                        }

                        else if (Password.Text != ConfirmPassword.Text)
                        {
                            await PopupNavigation.Instance.PushAsync(new MessagePopup("Password doesn't match", "Warning!"), true);
                            return;
                        }

                        else if (!rx_6_or_more.IsMatch(Password.Text) || !rx_6_or_more.IsMatch(ConfirmPassword.Text))
                        {
                            await PopupNavigation.Instance.PushAsync(new MessagePopup("Your password must contain at least 6 characters!", "Warning!"), true);
                            return;
                        }

                        if (Password.Text.Equals(ConfirmPassword.Text))
                        {
                            // Phone wins over email: Type 1 when a phone number is present,
                            // otherwise 0 when an email is present, and left unchanged when
                            // neither is set.
                            if (!string.IsNullOrEmpty(OTP.Phone))
                            {
                                OTP.Type = 1;
                            }
                            else if (!string.IsNullOrEmpty(OTP.Email))
                            {
                                OTP.Type = 0;
                            }

                            // The old-password text is always copied, even when the frame is
                            // hidden; the new password comes from the confirm entry, which equals
                            // the new entry at this point.
                            OTP.OldPassword = OldPassword.Text;
                            OTP.NewPassword = ConfirmPassword.Text;

                            // Awaited so that Status and MSG read below reflect this call.
                            await loginview.ExecuteResetPassword(OTP);

                            if (loginview.Status == (int)Enumerations.Status.Success)
                            {
                                await PopupNavigation.Instance.PushAsync(new MessagePopup("Reset Password Successfully", "Success"), true);
                                // Replaces the whole app root with a new navigation stack on the
                                // welcome page, so back navigation cannot return here.
                                Application.Current.MainPage = new NavigationPage(new Welcome.WelcomePage());
                            }
                            else
                            {
                                // On any non-success status the view model's own message is shown
                                // and the user stays on the page to retry.
                                await PopupNavigation.Instance.PushAsync(new MessagePopup(loginview.MSG, "Fail"), true);
                            }
                        }
                    }
                    catch (Exception) { }
                });
            }
            catch (Exception) { }

        }

    }
}
