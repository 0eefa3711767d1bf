/*
 * Code-behind for the password and region parts of the registration page. The two password entries
 * colour their text green or red by a strength rule, and they show or hide an eye toggle whose
 * image follows the IsPassword_New and IsPassword_Confirm values through the static change
 * callbacks. OnAppearing fills in and locks the phone or email entry and picks the OTP type. The
 * region picker loads townships for the chosen division through registerViewModel, and the two
 * refresh buttons reload the region list or the township list. Each refresh button is guarded by
 * its own flag against repeated taps.
 */
using System;
using DranoLia.ViewModels.Register;
using DranoLia.Models.Register;
using Xamarin.Forms;
using System.Text.RegularExpressions;

namespace DranoLia.Views.Register
{
    public partial class RegisterPage : ContentPage
    {
        #region For Display New Password Variables

        /// <summary>
        /// Has the shape of a bindable-property change callback, so it runs whenever IsPassword_New
        /// changes, including when Password_TextChanged or the eye tap toggles it. True (masked)
        /// shows the eye-off image and false shows the open eye.
        /// </summary>
        private static void IsPasswordPropertyChanged_New(BindableObject bindable, object oldValue, object newValue)
        {
            RegisterPage page = (RegisterPage)bindable;
            if (page == null) return;

            var newPassowrd = (bool)newValue;
            page.NewPass_ShowHide.Source = new FileImageSource
            {
                File = newPassowrd ? imageEyeOffPassaword : imageEyePassaword
            };
        }

        #endregion

        #region For Display Confirm Password Variables

        /// <summary>
        /// Same as the new-password callback, but it drives the ConfirmPass_ShowHide image from
        /// IsPassword_Confirm.
        /// </summary>
        private static void IsPasswordPropertyChanged_Confirm(BindableObject bindable, object oldValue, object newValue)
        {
            RegisterPage page = (RegisterPage)bindable;
            if (page == null) return;

            var confirmpassowrd = (bool)newValue;
            page.ConfirmPass_ShowHide.Source = new FileImageSource
            {
                File = confirmpassowrd ? imageEyeOffPassaword : imageEyePassaword
            };
        }

        #endregion

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // The email block runs after this one, so when both a phone number and an email are
            // set, otptype ends as 0 (email) and both entries are locked.
            if(!string.IsNullOrEmpty(App.User_Phone_Number))
            {
                Telephone.Text = App.User_Phone_Number;
                Telephone.IsEnabled = false;

                // OTP Service Type 1 For Phone Number
                otptype = 1;


            }
            
            if(!string.IsNullOrEmpty(App.User_Email))
            {
                Email.Text = App.User_Email;
                Email.IsEnabled = false;

                // OTP Service Type 0 For Email
                otptype = 0;
            }
        }

        /// <summary>
        /// A password is green only if all three patterns match: at least 6 characters, at least
        /// one ASCII letter and at least one digit. For example "abc123" is green, while "abcdef"
        /// (no digit) and "ab1" (too short) are red.
        /// </summary>
        private void Password_TextChanged(object sender, TextChangedEventArgs e)
        {
            Regex regexLeastSix = new Regex(@".{6,}");
            Regex regexLetter = new Regex(@"[a-zA-Z]+");
            Regex regexNumber = new Regex(@"[0-9]+");


            try
            {
                // OldTextValue is null when no earlier text is reported, so that case skips the
                // cleared-field handling and goes straight to colouring.
                if (e.OldTextValue != null)
                {
                    var textlength = e.OldTextValue.Length;
                    if (string.IsNullOrEmpty(Password.Text))
                    {
                        // If the field was emptied from at most one character (a single
                        // backspace), the eye toggle is hidden and the field is forced back to
                        // masked. If a longer text was cleared at once, for example five
                        // characters selected and deleted, the toggle stays visible.
                        if (textlength <= 1)
                        {
                            NewPass_ShowHide_Layout.IsVisible = false;

                            // An empty branch means an already masked field is left as it is; only
                            // an unmasked one is flipped to masked.
                            if (IsPassword_New)
                            {

                            }
                            else
                            {
                                IsPassword_New = !IsPassword_New;
                            }
                            
                        }
                        else
                        {
                            NewPass_ShowHide_Layout.IsVisible = true;
                        }

                    }
                    else
                    {
                        if (regexLeastSix.IsMatch(Password.Text) && regexLetter.IsMatch(Password.Text) && regexNumber.IsMatch(Password.Text))
                        {
                            Password.TextColor = Color.Green;
                        }
                        else
                        {
                            Password.TextColor = Color.Red;
                        }

                        // Any non-empty text keeps the eye toggle visible whatever its strength
                        // colour.
                        NewPass_ShowHide_Layout.IsVisible = true;

                    }


                }
                else
                {
                    if (regexLeastSix.IsMatch(Password.Text) && regexLetter.IsMatch(Password.Text) && regexNumber.IsMatch(Password.Text))
                    {
                        Password.TextColor = Color.Green;
                    }
                    else
                    {
                        Password.TextColor = Color.Red;
                    }

                    NewPass_ShowHide_Layout.IsVisible = true;
                }


            }
            catch(Exception ex)
            {

            }
        }

        /// <summary>
        /// Flipping the property fires IsPasswordPropertyChanged_New, which swaps the eye image.
        /// </summary>
        private void ShowHide_New_PasswordTapped(object sender, EventArgs e)
        {
            try
            {
                IsPassword_New = !IsPassword_New;
            }
            catch(Exception ex)
            {

            }
        }

        /// <summary>
        /// Mirrors Password_TextChanged for the confirm field, using the same three patterns and
        /// the IsPassword_Confirm flag. It does not compare the text with the first password.
        /// </summary>
        private void ConfirmPassword_TextChanged(object sender, TextChangedEventArgs e)
        {
            Regex regexLeastSix = new Regex(@".{6,}");
            Regex regexLetter = new Regex(@"[a-zA-Z]+");
            Regex regexNumber = new Regex(@"[0-9]+");


            try
            {
                if (e.OldTextValue != null)
                {
                    var textlength = e.OldTextValue.Length;
                    if (string.IsNullOrEmpty(ConfirmPassword.Text))
                    {
                        // A single-character deletion to empty hides the toggle and re-masks the
                        // field; a bulk clear leaves the toggle visible.
                        if (textlength <= 1)
                        {
                            ConfirmPass_ShowHide_Layout.IsVisible = false;
                            
                            if (IsPassword_Confirm)
                            {

                            }
                            else
                            {
                                IsPassword_Confirm = !IsPassword_Confirm;
                            }
                            
                            
                        }
                        else
                        {
                            ConfirmPass_ShowHide_Layout.IsVisible = true;
                        }

                    }
                    else
                    {
                        if (regexLeastSix.IsMatch(ConfirmPassword.Text) && regexLetter.IsMatch(ConfirmPassword.Text) && regexNumber.IsMatch(ConfirmPassword.Text))
                        {
                            ConfirmPassword.TextColor = Color.Green;
                        }
                        else
                        {
                            ConfirmPassword.TextColor = Color.Red;
                        }

                        ConfirmPass_ShowHide_Layout.IsVisible = true;

                    }


                }
                else
                {
                    if (regexLeastSix.IsMatch(ConfirmPassword.Text) && regexLetter.IsMatch(ConfirmPassword.Text) && regexNumber.IsMatch(ConfirmPassword.Text))
                    {
                        ConfirmPassword.TextColor = Color.Green;
                    }
                    else
                    {
                        ConfirmPassword.TextColor = Color.Red;
                    }

                    ConfirmPass_ShowHide_Layout.IsVisible = true;
                }


            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Flipping the property fires IsPasswordPropertyChanged_Confirm, which swaps the eye
        /// image.
        /// </summary>
        private void ShowHide_Confirm_PasswordTapped(object sender, EventArgs e)
        {
            try
            {
                IsPassword_Confirm = !IsPassword_Confirm;
            }
            catch (Exception ex)
            {

            }
        }

        private void BackIcon_Tapped(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        /// <summary>
        /// Keeps the entry digits only. "12a3" becomes "123", and assigning Text raises this
        /// handler again, where the all-digit text matches and nothing more is done.
        /// </summary>
        private void NRC_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!Regex.IsMatch(e.NewTextValue, "^[0-9]+$", RegexOptions.CultureInvariant))
            {
                (sender as Controls.CustomEntry).Text = Regex.Replace(e.NewTextValue, @"[^0-9]", string.Empty);
            }
            
        }

        /// <summary>
        /// Stores the chosen State in RegionItem so the township refresh can reuse its DivisionId,
        /// and asks the view model to load that division's townships on the main thread.
        /// </summary>
        private void Region_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selected = regionPicker.SelectedItem as State;

                if (selected != null)
                {
                    var stateID = selected.DivisionId;

                    Device.BeginInvokeOnMainThread(async () => await registerViewModel.ExecuteLoadTownshipCommand(stateID));

                    RegionItem = selected;
                }
            }
            catch (Exception ex)
            {
                
            }
        }

        /// <summary>
        /// Only a non-null selection updates TownshipItem, so clearing the picker keeps the
        /// previous township object.
        /// </summary>
        private void Township_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selected = townshipPicker.SelectedItem as Township;

                if (selected != null)
                {
                    TownshipItem = selected;
                }
            }
            catch (Exception ex)
            {
                
            }
        }

        /// <summary>
        /// The flag blocks extra taps only while the bounce animation runs. It is cleared as soon
        /// as the reload has been queued, not when the reload finishes.
        /// </summary>
        private async void RegionRefresh_Tapped(object sender, EventArgs e)
        {
            try
            {
                if (DisableMultiClickRegion)
                    return;

                DisableMultiClickRegion = true;

                await RegionRefreshBtn.ScaleTo(1.2, 50);
                await RegionRefreshBtn.ScaleTo(1, 100);

                Device.BeginInvokeOnMainThread(() =>
                {
                    // A nonzero DivisionId means a region was chosen. Its id and the township id
                    // are reset to 0, and the township list is emptied and rebound so the township
                    // picker shows nothing until a region is picked again.
                    if(RegionItem.DivisionId != 0)
                    {
                        RegionItem.DivisionId = 0;
                        TownshipItem.Township_Id = 0;

                        registerViewModel.townshipList.Clear();
                        townshipPicker.ItemsSource = registerViewModel.townshipList;
                    }

                    // The region list is reloaded in every case, even when no region had been
                    // chosen.
                    registerViewModel.LoadAllRegionCommand.Execute(null);
                    
                });


                DisableMultiClickRegion = false;
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// The flag guards against repeated taps during the animation, in the same way as the
        /// region refresh.
        /// </summary>
        private async void TownshipRefresh_Tapped(object sender, EventArgs e)
        {
            try
            {
                if (DisableMultiClickTownship)
                    return;

                DisableMultiClickTownship = true;

                await TownshipRefreshBtn.ScaleTo(1.2, 50);
                await TownshipRefreshBtn.ScaleTo(1, 100);

                Device.BeginInvokeOnMainThread(async () =>
                {
                    // Townships are reloaded only when a region is set (a nonzero DivisionId).
                    // After the load the stored township id is reset to 0, so the earlier township
                    // choice no longer counts.
                    if (RegionItem.DivisionId != 0)
                    {
                        await registerViewModel.ExecuteLoadTownshipCommand(RegionItem.DivisionId);

                        TownshipItem.Township_Id = 0;
                    }

                });

                DisableMultiClickTownship = false;
            }
            catch (Exception ex)
            {

            }
        }
    }
}
