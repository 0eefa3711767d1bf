/*
 * Drives a change-password screen with three masked entries for the current, new and confirmation
 * password, each with a tap-to-reveal eye icon, and a save action that checks the input before
 * passing it to the login view model. Three bindable booleans hold the masked state, and toggling
 * one swaps its icon through a property-changed callback. The TextChanged handlers show or hide
 * each icon, and for the new and confirm entries they also color the text green or red as a live
 * hint. OnAppearing resets all three entries and hides the icons each time the page is shown. On
 * save, checks run in a fixed order; the change is sent only when all of them pass, and success
 * replaces the app's main page.
 */
using DranoLia.Views.Main.MessagePopup;
using System;
using System.Text.RegularExpressions;
using Xamarin.Forms.Xaml;
using Xamarin.Forms;

namespace DranoLia.Views.Login.ChangePassword
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChangePasswordPage : ContentPage
    {
        #region: Fields, Properties and Constructor ::>
        /// <summary>
        /// Icon files for the eye toggle. The callbacks below show the hide image while the entry
        /// is masked (property true) and the show image while the text is revealed.
        /// </summary>
        private const string imageEyePassaword = "black_showpassword.png";
        private const string imageEyeOffPassaword = "black_hidepassword.png";

        /// <summary>
        /// Masked state of the current-password entry, true by default and two-way so a binding can
        /// write it back. The callback runs only when the value actually changes, not for the
        /// default.
        /// </summary>
        public static readonly BindableProperty IsPasswordProperty_Old =
            BindableProperty.Create("IsPassword_Old", typeof(bool), typeof(ChangePasswordPage), true, defaultBindingMode: BindingMode.TwoWay, propertyChanged: IsPasswordPropertyChanged_Old);
        public bool IsPassword_Old
        {
            get { return (bool)GetValue(IsPasswordProperty_Old); }
            set { SetValue(IsPasswordProperty_Old, value); }
        }

        /// <summary>
        /// Same pattern for the new-password entry, with the icon driven through
        /// IsPasswordPropertyChanged_New.
        /// </summary>
        public static readonly BindableProperty IsPasswordProperty_New =
            BindableProperty.Create("IsPassword_New", typeof(bool), typeof(ChangePasswordPage), true, defaultBindingMode: BindingMode.TwoWay, propertyChanged: IsPasswordPropertyChanged_New);
        public bool IsPassword_New
        {
            get { return (bool)GetValue(IsPasswordProperty_New); }
            set { SetValue(IsPasswordProperty_New, value); }
        }

        /// <summary>
        /// Same pattern for the confirmation entry, with the icon driven through
        /// IsPasswordPropertyChanged_Confirm.
        /// </summary>
        public static readonly BindableProperty IsPasswordProperty_Confirm =
            BindableProperty.Create("IsPassword_Confirm", typeof(bool), typeof(ChangePasswordPage), true, defaultBindingMode: BindingMode.TwoWay, propertyChanged: IsPasswordPropertyChanged_Confirm);
        public bool IsPassword_Confirm
        {
            get { return (bool)GetValue(IsPasswordProperty_Confirm); }
            set { SetValue(IsPasswordProperty_Confirm, value); }
        }

        /// <summary>
        /// Created in the constructor and used both as the page's BindingContext and by
        /// SaveButton_Clicked to send the change and read back Status and MSG.
        /// </summary>
        DranoLia.ViewModels.Login.LoginViewModel loginview;

        /// <summary>
        /// A single request object reused across save attempts; each attempt overwrites OldPassword
        /// and NewPassword before sending.
        /// </summary>
        Models.OTP.OTPModel OTP = new Models.OTP.OTPModel();

        public ChangePasswordPage()
		{
			InitializeComponent();
			try
			{
				// The assignment chain makes the same view model instance both the page's
				// BindingContext and the one stored in loginview.
				BindingContext = loginview = new DranoLia.ViewModels.Login.LoginViewModel();
			}
			catch (Exception) { }
		}
        #endregion

        #region: Page Appearing >
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The entries are cleared before the visibility resets below because each clear raises
            // TextChanged, which may show the toggle. For example, an entry holding "abc" is
            // cleared with an old length of 3, so its handler makes the icon visible, and the
            // lines below hide it again.
            OldPassword.Text = ""; //clear the entry
            Password.Text = ""; //clear the entry
            ConfirmPassword.Text = ""; //clear the entry
            // Pointing the entries' BindingContext at the page lets their bindings resolve against
            // the IsPassword_* properties instead of against the view model used by the rest of
            // the page.
            OldPassword.BindingContext = this;
            Password.BindingContext = this;
            ConfirmPassword.BindingContext = this;
            OldPass_ShowHide_Layout.IsVisible = false;
            OldPass_ShowHide.IsVisible = false;
            NewPass_ShowHide_Layout.IsVisible = false;
            NewPass_ShowHide.IsVisible = false;
            ConfirmPass_ShowHide_Layout.IsVisible = false;
            ConfirmPass_ShowHide.IsVisible = false;
        }        
        #endregion

        #region: Side menu Drawer Open(Mune Open) Button event >
        private void DrawerOpen_Clicked(object sender, EventArgs e)
        {
            // Opens the Shell flyout only when it is closed; an already open drawer is left alone.
            if (!Shell.Current.FlyoutIsPresented)
                Shell.Current.FlyoutIsPresented = true;
        }
        #endregion

        #region: property show hide ShowHide Password >
        /// <summary>
        /// Maps the new masked state to an icon: true (masked) shows the hide image, and false
        /// (revealed) shows the show image.
        /// </summary>
        private static void IsPasswordPropertyChanged_Old(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (ChangePasswordPage)bindable;
            if (control == null)
                return;

            // The bindable property system passes newValue boxed as object, hence the cast back to
            // bool.
            var newValueBool = (bool)newValue;
            control.OldPass_ShowHide.Source = new FileImageSource() { File = newValueBool ? imageEyeOffPassaword : imageEyePassaword };
        }

        /// <summary>
        /// Same mapping as IsPasswordPropertyChanged_Old, applied to the new-password icon.
        /// </summary>
        private static void IsPasswordPropertyChanged_New(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (ChangePasswordPage)bindable;
            if (control == null)
                return;

            var newValueBool = (bool)newValue;
            control.NewPass_ShowHide.Source = new FileImageSource() { File = newValueBool ? imageEyeOffPassaword : imageEyePassaword };
        }

        /// <summary>
        /// Same mapping as IsPasswordPropertyChanged_Old, applied to the confirmation icon.
        /// </summary>
        private static void IsPasswordPropertyChanged_Confirm(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (ChangePasswordPage)bindable;
            if (control == null)
                return;

            var newValueBool = (bool)newValue;
            control.ConfirmPass_ShowHide.Source = new FileImageSource() { File = newValueBool ? imageEyeOffPassaword : imageEyePassaword };
        }
        #endregion

        #region: Old Password Entry TextChanged methods ::>
        /// <summary>
        /// Keeps the eye icon in step with the entry's content: it is visible while there is text
        /// and hidden once the entry is emptied by deleting its last character.
        /// </summary>
        private void OldPassword_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // When OldTextValue is null there is no previous text to compare against, and the
                // icon is shown.
                if (e.OldTextValue != null)
                {
                    int txtLength = e.OldTextValue.Length;
                    if (string.IsNullOrEmpty(OldPassword.Text))
                    {
                        // Only an edit that goes from one character to none hides the icon. Typing
                        // "a" and then backspacing gives an old length of 1 and empty text, so the
                        // icon hides; clearing "abc123" in one step (old length 6) leaves it
                        // visible.
                        if (txtLength <= 1)
                        {
                            OldPass_ShowHide_Layout.IsVisible = false;
                            OldPass_ShowHide.IsVisible = false;
                            // If the icon were hidden while the text is revealed, that state could
                            // not be toggled back. Masking is therefore restored here, so the next
                            // typing starts hidden.
                            if (!IsPassword_Old)
                                IsPassword_Old = !IsPassword_Old;
                        }
                        else
                        {
                            OldPass_ShowHide_Layout.IsVisible = true;
                            OldPass_ShowHide.IsVisible = true;
                        }
                    }
                    else
                    {
                        OldPass_ShowHide_Layout.IsVisible = true;
                        OldPass_ShowHide.IsVisible = true;
                    }
                }
                else
                {
                    OldPass_ShowHide_Layout.IsVisible = true;
                    OldPass_ShowHide.IsVisible = true;
                }
            }
            catch (Exception) { }
        }
        #endregion

        #region/: Old Password Show hide(Show/Hide Password) Button Event
        private void ShowHide_Old_PasswordTapped(object sender, EventArgs e)
        {
            try
            {
                // Flipping the property triggers IsPasswordPropertyChanged_Old, which swaps the
                // icon.
                IsPassword_Old = !IsPassword_Old;
            }
            catch (Exception) { }
        }
        #endregion

        #region: Password Entry TextChanged methods ::>
        /// <summary>
        /// Handles the icon like OldPassword_TextChanged, and also colors non-empty text as a live
        /// hint of the rules that the save button enforces.
        /// </summary>
        private void Password_TextChanged(object sender, TextChangedEventArgs e)
        {
            // .{6,} matches any six characters other than line breaks, and the letter check
            // accepts only the ASCII letters A-Z and a-z.
            Regex passwordRegex = new Regex(@".{6,}"); //Password must be at least 6 characters 
            Regex letterRegex = new Regex(@"[a-zA-Z]+"); //Password must contain at least one letter
            Regex numberRegex = new Regex(@"[0-9]+"); //Password must contain at least one number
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
                            NewPass_ShowHide.IsVisible = false;
                            if (!IsPassword_New)
                                IsPassword_New = !IsPassword_New;
                        }
                        else
                        {
                            NewPass_ShowHide_Layout.IsVisible = true;
                            NewPass_ShowHide.IsVisible = true;
                        }
                    }
                    else
                    {
                        // The text turns green only when all three patterns match. "abc123"
                        // passes, while "abc12" is too short and "abcdef" has no digit, so both of
                        // those turn red.
                        if (passwordRegex.IsMatch(Password.Text) && letterRegex.IsMatch(Password.Text) && numberRegex.IsMatch(Password.Text))
                        {
                            Password.TextColor = Color.Green;
                        }
                        else
                        {
                            Password.TextColor = Color.Red;
                        }
                        NewPass_ShowHide_Layout.IsVisible = true;
                        NewPass_ShowHide.IsVisible = true;
                    }
                }
                else
                {
                    // Applies the same coloring as above when there is no previous text to
                    // compare.
                    if (passwordRegex.IsMatch(Password.Text) && letterRegex.IsMatch(Password.Text) && numberRegex.IsMatch(Password.Text))
                    {
                        Password.TextColor = Color.Green;
                    }
                    else
                    {
                        Password.TextColor = Color.Red;
                    }
                    NewPass_ShowHide_Layout.IsVisible = true;
                    NewPass_ShowHide.IsVisible = true;
                }
            }
            catch (Exception) { }
        }
        #endregion

        #region/: New Show/Hide Password Button Event
        private void ShowHide_New_PasswordTapped(object sender, EventArgs e)
        {
            try
            {
                IsPassword_New = !IsPassword_New;
            }
            catch (Exception) { }
        }
        #endregion

        #region: Confirm Password Entry TextChanged methods ::>
        /// <summary>
        /// Mirrors Password_TextChanged for the confirmation entry, with the same one-character
        /// icon rule and the same green/red coloring. It does not compare against the new password;
        /// that comparison happens only on save.
        /// </summary>
        private void ConfirmPassword_TextChanged(object sender, TextChangedEventArgs e)
        {
            Regex passwordRegex = new Regex(@".{6,}"); //Password must be at least 6 characters 
            Regex letterRegex = new Regex(@"[a-zA-Z]+"); //Password must contain at least one letter
            Regex numberRegex = new Regex(@"[0-9]+"); //Password must contain at least one number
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
                            ConfirmPass_ShowHide.IsVisible = false;
                            if (!IsPassword_Confirm)
                                IsPassword_Confirm = !IsPassword_Confirm;
                        }
                        else
                        {
                            ConfirmPass_ShowHide_Layout.IsVisible = true;
                            ConfirmPass_ShowHide.IsVisible = true;
                        }
                    }
                    else
                    {
                        if (passwordRegex.IsMatch(ConfirmPassword.Text) && letterRegex.IsMatch(ConfirmPassword.Text) && numberRegex.IsMatch(ConfirmPassword.Text))
                        {
                            ConfirmPassword.TextColor = Color.Green;
                        }
                        else
                        {
                            ConfirmPassword.TextColor = Color.Red;
                        }
                        ConfirmPass_ShowHide_Layout.IsVisible = true;
                        ConfirmPass_ShowHide.IsVisible = true;
                    }
                }
                else
                {
                    if (passwordRegex.IsMatch(ConfirmPassword.Text) && letterRegex.IsMatch(ConfirmPassword.Text) && numberRegex.IsMatch(ConfirmPassword.Text))
                    {
                        ConfirmPassword.TextColor = Color.Green;
                    }
                    else
                    {
                        ConfirmPassword.TextColor = Color.Red;
                    }
                    ConfirmPass_ShowHide_Layout.IsVisible = true;
                    ConfirmPass_ShowHide.IsVisible = true;
                }
            }
            catch (Exception) { }
        }
        #endregion

        #region: Confirm Show/Hide Password Button Event
        private void ShowHide_Confirm_PasswordTapped(object sender, EventArgs e)
        {
            try
            {
                // Flipping the property triggers IsPasswordPropertyChanged_Confirm, which swaps
                // the confirmation icon.
                IsPassword_Confirm = !IsPassword_Confirm;
            }
            catch (Exception) { }
        }
        #endregion

        #region/: Back button Event >
        private void Back_Button_Clicked(object sender, EventArgs e)
        {
            // Pops this page off the navigation stack; nothing entered here is saved.
            Navigation.PopAsync();
        }
        #endregion

        #region/: Save Button Clicked >
        /// <summary>
        /// Guard against double taps. It is set when a save run starts and cleared on each exit, so
        /// a second tap made while a popup or the network call is being awaited returns at once.
        /// </summary>
        bool DisableMultiClick = false;
        private void SaveButton_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The whole save runs on the main thread, so the guard is read and set there, and
                // the entries and popups are accessed from the UI thread.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    try
                    {
                        #region: Save button functionality ::>
                        if (DisableMultiClick == true) return; //if double clicked return
                        DisableMultiClick = true; //button clicked setting DisableMultiClick true

                        Regex passwordRegex = new Regex(@".{6,}"); //Password must be at least 6 characters 
                        Regex letterRegex = new Regex(@"[a-zA-Z]+"); //Password must contain at least one letter
                        Regex numberRegex = new Regex(@"[0-9]+"); //Password must contain at least one number

                        // Only the current password is tested for emptiness here; the new and
                        // confirmation values are judged by the pattern checks that follow.
                        if (!string.IsNullOrEmpty(OldPassword.Text)) //If Old Password entry not empty
                        {
                            // Checks run in a fixed order (letter, then digit, then match, then
                            // length), and the first failure decides the message. For example,
                            // "abcdef" in both fields reports the missing number, while "ab1" in
                            // both passes the first three checks and is rejected only for length.
                            if (!letterRegex.IsMatch(Password.Text) || !letterRegex.IsMatch(ConfirmPassword.Text)) //check if Password or Confirm Password has letter or not
                            {
                                await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(new MessagePopup("Your password must contain at least one letter!", "Warning!"), true);
                                DisableMultiClick = false; return;
                            }
                            else if (!numberRegex.IsMatch(Password.Text) || !numberRegex.IsMatch(ConfirmPassword.Text)) //check if Password or Confirm Password has number or not
                            {
                                await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(new MessagePopup("Your password must contain at least one number!", "Warning!"), true);
                                DisableMultiClick = false; return;
                            }
                            else if (Password.Text != ConfirmPassword.Text) //check if Password and Confirm Password matches or not
                            {
                                await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(new MessagePopup("Confirm Password doesn't match", "Warning!"), true);
                                DisableMultiClick = false; return;
                            }
                            else if (!passwordRegex.IsMatch(Password.Text) || !passwordRegex.IsMatch(ConfirmPassword.Text)) //check if Password or Confirm Password has at least 6 length or not
                            {
                                await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(new MessagePopup("Your password must contain at least 6 characters!", "Warning!"), true);
                                DisableMultiClick = false; return;
                            }
                            else
                            {
                                if (Password.Text.Equals(ConfirmPassword.Text))
                                {
                                    // The confirmation text is sent as the new password; by this
                                    // point it equals Password.Text.
                                    OTP.OldPassword = OldPassword.Text;
                                    OTP.NewPassword = ConfirmPassword.Text;
                                    // The view model performs the request and leaves the outcome
                                    // in Status and MSG, which are read right after the await.
                                    await loginview.ExecuteChangePassword(OTP);
                                    if (loginview.Status == (int)Enumerations.Status.Success)
                                    {
                                        await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(new MessagePopup("Password Changed Successfully!", "Success"), true);
                                        // Replacing MainPage discards the current navigation
                                        // stack, so the user cannot go back to this page.
                                        Application.Current.MainPage = new Main.MainPage();
                                        DisableMultiClick = false; return;
                                    }
                                    else
                                    {
                                        // On failure the view model's MSG is shown as it is, and
                                        // the user stays on the page to retry.
                                        await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(new MessagePopup(loginview.MSG, "Fail"), true);
                                        DisableMultiClick = false; return;
                                    }
                                }
                            }
                        }
                        else //If Old Password entry is empty
                        {
                            // Reached whenever the current password is empty, regardless of what
                            // the other two fields hold.
                            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(new MessagePopup("Please fill all the forms", "Warning!"), true);
                            DisableMultiClick = false; return;
                        }
                        #endregion
                    }
                    catch (Exception) { }
                    // Clears the guard when the block ends without one of the explicit resets,
                    // such as after an exception caught just above, so the button does not stay
                    // locked.
                    DisableMultiClick = false;
                });
            }
            catch (Exception) { }
        }
        #endregion
    }
}
