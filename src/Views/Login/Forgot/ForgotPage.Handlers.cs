/*
 * Event handlers for a password-recovery page that collects an NRC value in one of two ways: from
 * three pickers plus a digits-only number entry, or from a free-text entry. Two check boxes choose
 * between those inputs. Choosing a division swaps the town picker's item list. The request button
 * validates the active mode, builds the NRC string into registerModel and passes it to
 * loginViewModel.ExecuteForgetPassword. On success the shared App.FotgotPassword flag is set to 1
 * and the OTP page is pushed, and the Appearing handler resets the flag to 0 whenever this page
 * shows again.
 */
using DranoLia.Models.OTP;
using DranoLia.Models.Register;
using DranoLia.ViewModels.Login;
using DranoLia.Views.Login.LoginOTP;
using DranoLia.Views.Login.LoginPhoneOrEmail;
using DranoLia.Views.Main;
using DranoLia.Views.Main.MessagePopup;
using Rg.Plugins.Popup.Services;
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DranoLia.Views.Login.Forgot
{
    public partial class ForgotPage : ContentPage
    {
        private void BackIcon_Tapped(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        private void Button_Clicked(object sender, EventArgs e)
        {
            // Replaces the whole navigation root rather than popping, so this page and its stack
            // are discarded.
            Application.Current.MainPage = new MainPage();
        }

        private async void SignUp_Tapped(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new LoginPhoneOrEmailPage());
        }

        private async void Forgot_Tapped(object sender, EventArgs e)
        {
        }

        private void NRC_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Strips every non-digit character, so pasting "12a3" leaves "123"; writing Text
            // raises this handler again, and the digits-only text then matches, so the cycle stops
            // after one pass.
            if (!Regex.IsMatch(e.NewTextValue, @"^[0-9]+$", RegexOptions.Compiled))
            {
                (sender as Controls.CustomEntry).Text = Regex.Replace(e.NewTextValue, "[^0-9]", string.Empty);
            }
        }

        private void NRCNumber_Checked(object sender, EventArgs e)
        {
            // The guard means only a box that has just become checked changes the layout, so
            // clearing the other box from here does not flip the grids back.
            if (NRCNumber.IsChecked)
            {
                NRCNumber_Grid.IsVisible = true;
                OtherNRCNumber_Grid.IsVisible = false;
                OtherNumber.IsChecked = false;
            }
        }

        private void OtherNumber_Checked(object sender, EventArgs e)
        {
            if (OtherNumber.IsChecked)
            {
                NRCNumber_Grid.IsVisible = false;
                OtherNRCNumber_Grid.IsVisible = true;
                NRCNumber.IsChecked = false;
            }
        }
        private void DivisionPick_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Picker index maps onto the town lists, 0 to TownOne through 13 to Town14; -1
            // (nothing selected) or any higher index falls to default and leaves the town picker
            // unchanged. Each list's first entry becomes the title, so each list needs at least
            // one item or the indexer throws.
            switch (DivisionPick.SelectedIndex)
            {
                case 0:
                    TownPick.ItemsSource = TownOne;
                    TownPick.Title = TownOne[0].NRCName;
                    break;
                case 1:
                    TownPick.ItemsSource = TownTwo;
                    TownPick.Title = TownTwo[0].NRCName;
                    break;
                case 2:
                    TownPick.ItemsSource = TownThree;
                    TownPick.Title = TownThree[0].NRCName;
                    break;
                case 3:
                    TownPick.ItemsSource = TownFour;
                    TownPick.Title = TownFour[0].NRCName;
                    break;
                case 4:
                    TownPick.ItemsSource = TownFive;
                    TownPick.Title = TownFive[0].NRCName;
                    break;
                case 5:
                    TownPick.ItemsSource = TownSix;
                    TownPick.Title = TownSix[0].NRCName;
                    break;
                case 6:
                    TownPick.ItemsSource = TownSeven;
                    TownPick.Title = TownSeven[0].NRCName;
                    break;
                case 7:
                    TownPick.ItemsSource = TownEight;
                    TownPick.Title = TownEight[0].NRCName;
                    break;
                case 8:
                    TownPick.ItemsSource = TownNine;
                    TownPick.Title = TownNine[0].NRCName;
                    break;
                case 9:
                    TownPick.ItemsSource = TownTen;
                    TownPick.Title = TownTen[0].NRCName;
                    break;
                case 10:
                    TownPick.ItemsSource = TownEleven;
                    TownPick.Title = TownEleven[0].NRCName;
                    break;
                case 11:
                    TownPick.ItemsSource = TownTwelve;
                    TownPick.Title = TownTwelve[0].NRCName;
                    break;
                case 12:
                    TownPick.ItemsSource = Town13;
                    TownPick.Title = Town13[0].NRCName;
                    break;
                case 13:
                    TownPick.ItemsSource = Town14;
                    TownPick.Title = Town14[0].NRCName;
                    break;
                default:
                    break;
            }
        }
        private async void RequestOTP_Clicked(object sender, EventArgs e)
        {
            try
            {
                var div = DivisionPick.SelectedItem as NRCModel;
                var town = TownPick.SelectedItem as NRCModel;
                var type = TypePick.SelectedItem as NRCModel;
                // Starts valid; each mode's check can clear it after showing a warning popup, and
                // nothing is sent while it is false.
                var isValidState = true;
                if (OtherNumber.IsChecked)
                {
                    if (string.IsNullOrEmpty(OtherNRCNumber.Text))
                    {
                        isValidState = false;
                        await PopupNavigation.Instance.PushAsync(new MessagePopup("Please fill valid data in other NRC format.", "Warning"));
                    }
                }
                else
                {
                    // Standard mode needs all three picker selections and a non-empty number,
                    // while the other mode only needs non-empty text.
                    if (div == null || town == null || type == null || string.IsNullOrEmpty(NRCNumberEntry.Text))
                    {
                        isValidState = false;
                        div = new NRCModel();
                        town = new NRCModel();
                        type = new NRCModel();
                        await PopupNavigation.Instance.PushAsync(new MessagePopup("Please Fill NRC", "Warning"));
                    }
                }
                if (isValidState)
                {
                    if (OtherNumber.IsChecked)
                    {
                        // Free-text NRC is trimmed and stored with an empty NRCNumber and type
                        // code 1.
                        registerModel.NRC = OtherNRCNumber.Text.Trim();
                        registerModel.NRCNumber = "";
                        registerModel.nrctype = 1;
                    }
                    else
                    {
                        // Concatenates the three picker names and the digits with no separator, so
                        // names "A", "B", "C" and number "456" give "ABC456"; the type code comes
                        // from the selected type's NRCID.
                        registerModel.NRC = div.NRCName + town.NRCName + type.NRCName + NRCNumberEntry.Text;
                        registerModel.NRCNumber = NRCNumberEntry.Text;
                        registerModel.nrctype = type.NRCID;
                    }
                    // Queued on the UI thread without being awaited, so this handler returns
                    // before the request finishes, and the navigation, popups and picker changes
                    // below run on the main thread.
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        try
                        {
                            await loginViewModel.ExecuteForgetPassword(registerModel.NRC);
                            if (loginViewModel.Status == (int)Enumerations.Status.Success)
                            {
                                // Set before pushing the OTP page, so the flag is already 1 when
                                // that page is created.
                                App.FotgotPassword = 1;
                                OTPModel otpModel = new OTPModel();
                                otpModel.NRC = registerModel.NRC;
                                // Phone and email come from the view model as filled by the
                                // forget-password call, not from anything entered on this page.
                                otpModel.Phone = loginViewModel.Phone_Number;
                                otpModel.Email = loginViewModel.Email;
                                await Navigation.PushAsync(new LoginOTPPage(otpModel));
                            }
                            else
                            {
                                await PopupNavigation.Instance.PushAsync(new MessagePopup(loginViewModel.MSG, "Warning"));
                                // After a failure the pickers are reselected: division and type by
                                // matching NRCID in the Division and Type collections, and town by
                                // the same object read at the start.
                                DivisionPick.SelectedItem = Division.Where(x => x.NRCID.Equals(div.NRCID)).FirstOrDefault();
                                TownPick.SelectedItem = town;
                                TypePick.SelectedItem = Type.Where(x => x.NRCID.Equals(type.NRCID)).FirstOrDefault();
                            }
                        }
                        catch (Exception) { }
                    });
                }
            }
            catch (Exception)
            {

            }
        }

        private void ContentPage_Appearing(object sender, EventArgs e)
        {
            // Runs each time the page appears, including on return from the OTP page, so the flag
            // set on success goes back to 0 once the user is here again.
            App.FotgotPassword = 0;
        }
    }
}
