/*
 * Handles the registration page's user actions: the register button, the two NRC-mode check boxes
 * and the profile-photo picker. Button_Clicked validates the form in a fixed order, builds a
 * RegisterModel from the controls and the saved picker selections, and calls the register view
 * model. On success it uploads any chosen photo and signs in through the login view model; on
 * failure it shows the server message and re-selects the pickers. Camera_Tapped fills the filepath
 * field that Button_Clicked later checks and uploads, so a photo must be chosen before pressing
 * register for it to be sent. The check-box handlers switch between the standard and free-text NRC
 * input grids, and OtherNumber.IsChecked decides which validation chain Button_Clicked runs.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using FFImageLoading.Forms.Platform;
using DranoLia.Models.MemberDashboard;
using DranoLia.Models.Register;
using DranoLia.ViewModels;
using DranoLia.Views.Main.MessagePopup;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DranoLia.Views.Register
{
    public partial class RegisterPage : ContentPage
    {
        /// <summary>
        /// Runs the whole registration flow for the register button. Validation is one if/else-if
        /// chain per NRC mode, so only the first failing rule is reported and later rules are not
        /// checked. Some warnings are awaited and some are queued with BeginInvokeOnMainThread, but
        /// every failing branch sets allSuccess to false before the method goes on, so the submit
        /// step is skipped either way.
        /// </summary>
        async void Button_Clicked(object sender, System.EventArgs e)
        {
            // isEmail gates everything below: a false value skips validation and registration and
            // only shows the invalid-email popup.
            bool isEmail = false;
            bool allSuccess = true;
            if (!string.IsNullOrEmpty(Email.Text))
            {
                isEmail = Regex.Match(Email.Text,
                                @"^([\w\.\-]+)@([\w\-]+)((\.(\w){2,})+)$").Success;
            }
            else
            {
                isEmail = true;
            }
            if (isEmail)
            {
                try
                {
                    // Initialises the FFImageLoading cached image renderer before validation; it
                    // sits inside the try, so an exception it raises also ends in the generic
                    // catch popup.
                    FFImageLoading.Forms.Platform.CachedImageRenderer.Init(true);
                    DateTime Dt = DOBPicker.Date;
                    // Age is counted in whole years: the year difference first, then one less when
                    // this year's birthday is still ahead. With a birth year 18 years before
                    // today's but a birthday later in the year, this line gives 18, today minus 18
                    // years falls before the birth date, and the next line makes it 17, which the
                    // Age < 18 rule then rejects.
                    Age = DateTime.Today.Year - Dt.Year;
                    if (Dt > DateTime.Today.AddYears(-Age)) Age--;

                    // The picker selections are saved into fields because the submit step and the
                    // failure-path picker restore both read div, town, type and customerItem after
                    // validation. A picker with nothing selected, or an item of another type,
                    // gives null through the as cast.
                    div = DivisionPick.SelectedItem as NRCModel;
                    town = TownPick.SelectedItem as NRCModel;
                    type = TypePick.SelectedItem as NRCModel;
                    customerItem = customerPicker.SelectedItem as Datum;


                    // These patterns are unanchored: .{6,} matches when any six non-newline
                    // characters appear, which for a one-line password means a length of at least
                    // six, and the letter and digit patterns need only one match anywhere. Both
                    // Password and ConfirmPassword are tested, though by then the two are already
                    // known to be equal.
                    var passwordRegex = new System.Text.RegularExpressions.Regex(@".{6,}");
                    var letterRegex = new System.Text.RegularExpressions.Regex(@"[a-zA-Z]+");
                    var numberRegex = new System.Text.RegularExpressions.Regex(@"[0-9]+");


                    // Free-text NRC mode: OtherNRCNumber must be non-empty and the standard NRC
                    // pickers are not checked. Calling Equals on a null Text throws, which the
                    // outer catch turns into its generic popup.
                    if (OtherNumber.IsChecked)
                    {
                        if (OtherNRCNumber.Text.Equals(string.Empty))
                        {
                            allSuccess = false;
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                await PopupNavigation.Instance.PushAsync(new MessagePopup("Please fill valid data in other NRC format.", "Warning"));
                            });
                        }
                        else if (ConfirmPassword.Text != Password.Text)
                        {
                            // An exact, case-sensitive comparison; a mismatch is reported before
                            // any strength rule is looked at.
                            await PopupNavigation.Instance.PushAsync(new MessagePopup("Confirm Password and Password are not match.", "Warning"));
                            allSuccess = false;
                        }
                        else if (!passwordRegex.IsMatch(Password.Text) || !passwordRegex.IsMatch(ConfirmPassword.Text))
                        {
                            await PopupNavigation.Instance.PushAsync(new MessagePopup("Your password must contain at least 6 characters!", "Warning!"));
                            allSuccess = false;
                        }
                        else if (!letterRegex.IsMatch(Password.Text) || !letterRegex.IsMatch(ConfirmPassword.Text))
                        {
                            await PopupNavigation.Instance.PushAsync(new MessagePopup("Your password must contain at least one letter!", "Warning!"));
                            allSuccess = false;
                        }
                        else if (!numberRegex.IsMatch(Password.Text) || !numberRegex.IsMatch(ConfirmPassword.Text))
                        {
                            await PopupNavigation.Instance.PushAsync(new MessagePopup("Your password must contain at least one number!", "Warning!"));
                            allSuccess = false;
                        }
                        else if (Age < 18)
                        {
                            await PopupNavigation.Instance.PushAsync(new MessagePopup("You must be 18 Years old to register.Please select your Birthday again!", "Warning"));
                            allSuccess = false;
                        }
                        else if (customerItem == null || customerItem.Item == null || customerItem.Item.Equals(string.Empty))
                        {
                            // A missing customer selection or an empty Item label both count as
                            // not chosen.
                            allSuccess = false;
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                await PopupNavigation.Instance.PushAsync(new MessagePopup("Please choose Customer Type", "Warning"));
                            });
                        }
                        else if (RegionItem.DivisionId == 0 || RegionItem.Division_Name == null || RegionItem.Division_Name.Equals(string.Empty))
                        {
                            // RegionItem and TownshipItem are read directly rather than through
                            // the saved picker fields; a DivisionId or Township_Id of 0, or a
                            // missing name, means no region or township has been chosen.
                            allSuccess = false;
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                await PopupNavigation.Instance.PushAsync(new MessagePopup("Please choose Region/State", "Warning"));
                            });
                        }
                        else if (TownshipItem.Township_Id == 0 || TownshipItem.Township_Name == null || TownshipItem.Township_Name.Equals(string.Empty))
                        {
                            allSuccess = false;
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                await PopupNavigation.Instance.PushAsync(new MessagePopup("Please choose Township", "Warning"));
                            });
                        }
                        else if (Address.Text.Equals(string.Empty))
                        {
                            allSuccess = false;
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                await PopupNavigation.Instance.PushAsync(new MessagePopup("Please fill your address", "Warning"));
                            });
                        }
                        else if (Telephone.Text == null && Email.Text != null)
                        {
                            // From here the chain settles the contact fields: a null Telephone
                            // with an Email present becomes an empty string so the model gets ""
                            // rather than null, and the form passes.
                            Telephone.Text = "";
                            allSuccess = true;
                        }
                        else if (Telephone.Text != null && Email.Text == null)
                        {
                            // The mirror case: a null Email with a Telephone present becomes an
                            // empty string and the form passes.
                            Email.Text = "";
                            allSuccess = true;
                        }
                        else if (Telephone.Text != null && Email.Text != null)
                        {
                            // Both contact fields present means a pass with no changes.
                            allSuccess = true;
                        }
                        else if (!passwordRegex.IsMatch(Password.Text) || !passwordRegex.IsMatch(ConfirmPassword.Text) || customerItem.Item.Equals(string.Empty))
                        {
                            // Reached only when Telephone and Email are both null. The password
                            // and customer-type tests here already passed earlier in the chain, so
                            // the flow goes on to the final else.
                            allSuccess = false;
                        }
                        else
                        {
                            // With neither a telephone number nor an email, registration is
                            // refused with this message.
                            await PopupNavigation.Instance.PushAsync(new MessagePopup("Please fill in all required fields", "Warning"));
                            allSuccess = false;
                        }
                    }
                    else
                    {
                        // Standard NRC mode first requires Name, Password and ConfirmPassword to
                        // be non-empty, then applies the same password, age and selection rules as
                        // the free-text mode plus the NRC picker check.
                        if (string.IsNullOrEmpty(Name.Text) || string.IsNullOrEmpty(Password.Text) || string.IsNullOrEmpty(ConfirmPassword.Text))
                        {
                            await PopupNavigation.Instance.PushAsync(new MessagePopup("Please fill required fields", "Warning"));
                            allSuccess = false;
                        }
                        else if (ConfirmPassword.Text != Password.Text)
                        {
                            await PopupNavigation.Instance.PushAsync(new MessagePopup("Confirm Password and Password are not match.", "Warning"));
                            allSuccess = false;
                        }
                        else if (!passwordRegex.IsMatch(Password.Text) || !passwordRegex.IsMatch(ConfirmPassword.Text))
                        {
                            await PopupNavigation.Instance.PushAsync(new MessagePopup("Your password must contain at least 6 characters!", "Warning!"));
                            allSuccess = false;
                        }
                        else if (!letterRegex.IsMatch(Password.Text) || !letterRegex.IsMatch(ConfirmPassword.Text))
                        {
                            await PopupNavigation.Instance.PushAsync(new MessagePopup("Your password must contain at least one letter!", "Warning!"));
                            allSuccess = false;
                        }
                        else if (!numberRegex.IsMatch(Password.Text) || !numberRegex.IsMatch(ConfirmPassword.Text))
                        {
                            await PopupNavigation.Instance.PushAsync(new MessagePopup("Your password must contain at least one number!", "Warning!"));
                            allSuccess = false;
                        }
                        else if (Age < 18)
                        {
                            await PopupNavigation.Instance.PushAsync(new MessagePopup("You must be 18 Years old to register.Please select your Birthday again!", "Warning"));
                            allSuccess = false;
                        }
                        else if (div == null || town == null || type == null || NRCNumberEntry.Text.Equals(string.Empty))
                        {
                            // A missing division, township code or type resets the three NRC
                            // fields to fresh NRCModel instances, while the pickers keep their
                            // selections. If all three are set but NRCNumberEntry.Text is null,
                            // the Equals call throws into the outer catch instead.
                            div = new NRCModel();
                            town = new NRCModel();
                            type = new NRCModel();
                            allSuccess = false;
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                await PopupNavigation.Instance.PushAsync(new MessagePopup("Please fill valid NRC!", "Warning"));
                            });
                        }
                        else if (customerItem == null || customerItem.Item == null || customerItem.Item.Equals(string.Empty))
                        {
                            allSuccess = false;
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                await PopupNavigation.Instance.PushAsync(new MessagePopup("Please choose Customer Type", "Warning"));
                            });
                        }
                        else if (RegionItem.DivisionId == 0 || RegionItem.Division_Name == null || RegionItem.Division_Name.Equals(string.Empty))
                        {
                            allSuccess = false;
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                await PopupNavigation.Instance.PushAsync(new MessagePopup("Please choose your Region/State", "Warning"));
                            });
                        }
                        else if (TownshipItem.Township_Id == 0 || TownshipItem.Township_Name == null || TownshipItem.Township_Name.Equals(string.Empty))
                        {
                            allSuccess = false;
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                await PopupNavigation.Instance.PushAsync(new MessagePopup("Please choose your Township", "Warning"));
                            });
                        }
                        else if (Address.Text.Equals(string.Empty))
                        {
                            allSuccess = false;
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                await PopupNavigation.Instance.PushAsync(new MessagePopup("Please fill your address", "Warning"));
                            });
                        }
                        else if (Telephone.Text == null && Email.Text != null)
                        {
                            // Same contact-field handling as in the free-text branch.
                            Telephone.Text = "";
                            allSuccess = true;
                        }
                        else if (Telephone.Text != null && Email.Text == null)
                        {
                            Email.Text = "";
                            allSuccess = true;
                        }
                        else if (Telephone.Text != null && Email.Text != null)
                        {
                            allSuccess = true;
                        }
                        else if (!passwordRegex.IsMatch(Password.Text) || !passwordRegex.IsMatch(ConfirmPassword.Text) || customerItem.Item.Equals(string.Empty))
                        {
                            allSuccess = false;
                        }
                        else
                        {
                            await PopupNavigation.Instance.PushAsync(new MessagePopup("Please fill in all required fields", "Warning"));
                            allSuccess = false;
                        }
                    }
                    // Submit step, run only when the chain ended in a pass.
                    if (allSuccess)
                    {
                        // Fields map one to one from the form; the birth date is sent as a
                        // year-month-day string and the OTP code is taken from the otpitem field.
                        var registration = new RegisterModel();

                        registration.LoginName = Name.Text;
                        registration.password = Password.Text;
                        registration.date_of_birth = DOBPicker.Date.ToString("yyyy-MM-dd");
                        registration.otpcode = otpitem.OTP;
                        registration.phone = Telephone.Text;
                        registration.mail = Email.Text;
                        registration.address = Address.Text;
                        // In free-text mode the trimmed entry becomes the whole NRC, NRCNumber is
                        // empty and nrctype is 1. In standard mode NRC is the division, township
                        // and type NRCName parts joined with no separator and followed by the
                        // typed number, and nrctype is the chosen type's NRCID.
                        if (OtherNumber.IsChecked)
                        {
                            registration.NRC = OtherNRCNumber.Text.Trim();
                            registration.NRCNumber = "";
                            registration.nrctype = 1;
                        }
                        else
                        {
                            registration.NRC = div.NRCName + town.NRCName + type.NRCName + NRCNumberEntry.Text;
                            registration.NRCNumber = NRCNumberEntry.Text;
                            registration.nrctype = type.NRCID;
                        }
                        // type is otptype and later picks the login credentials: 0 for email and
                        // password, any other value for phone and password.
                        registration.type = otptype;
                        registration.customer_type = customerItem.ItemId;
                        registration.DivisionID = RegionItem.DivisionId;
                        registration.TownshipID = TownshipItem.Township_Id;
                        // File_Path takes a copy of the photo path set by Camera_Tapped; the
                        // upload item reads File_Path, while the check before it reads filepath.
                        File_Path = filepath;
                        // ExecuteRegister reports its outcome through registerViewModel.Status,
                        // MSG, MemberID and Token rather than a return value, so these are read
                        // right after the await.
                        await registerViewModel.ExecuteRegister(registration);
                        if (registerViewModel.Status == (int)Enumerations.Status.Success)
                        {
                            // A photo is uploaded only when a path was stored; the upload needs
                            // the MemberID and Token that the registration call has just set.
                            if (filepath != string.Empty)
                            {
                                registerViewModel.uploadItem = new UploadItem()
                                {
                                    filepath = File_Path,
                                    memberID = registerViewModel.MemberID,
                                    token = registerViewModel.Token
                                };
                                await registerViewModel.ExecuteUploadPhotoCommand();
                                // A failed upload only shows its message; the member is still
                                // treated as registered and signed in below.
                                if (registerViewModel.Status != (int)Enumerations.Status.Success)
                                {
                                    await PopupNavigation.Instance.PushAsync(new MessagePopup(registerViewModel.MSG, "Warning"));
                                }
                            }
                            await PopupNavigation.Instance.PushAsync(new MessagePopup("Successfully Registered!", "success"));
                            // Copies the credentials just sent into the login view model and runs
                            // its LoginCommand, so the user is signed in without retyping them.
                            if (registration.type == 0)
                            {
                                loginViewModel.Email = registration.mail;
                                loginViewModel.EmailPassword = registration.password;
                            }
                            else
                            {

                                loginViewModel.Phone_Number = registration.phone;
                                loginViewModel.Password = registration.password;
                            }
                            loginViewModel.LoginCommand.Execute(null);
                        }
                        else
                        {
                            // Registration failed: show the server message, then re-select each
                            // picker by finding the item with the same id in the view model's
                            // lists, matching by id rather than by reference.
                            if (OtherNumber.IsChecked)
                            {
                                await PopupNavigation.Instance.PushAsync(new MessagePopup(registerViewModel.MSG, "Warning"));
                                var custComboBox = registerViewModel.dataList.Where(x => x.ItemId.Equals(customerItem.ItemId)).FirstOrDefault();
                                customerPicker.SelectedItem = custComboBox;

                                var rec_state = registerViewModel.regionList.Where(x => x.DivisionId.Equals(RegionItem.DivisionId)).FirstOrDefault();
                                regionPicker.SelectedItem = rec_state;

                                // Townships depend on the region, so the list for the saved
                                // DivisionId is loaded first and only then is the saved township
                                // looked up and selected. This runs queued on the main thread and
                                // the click handler does not wait for it.
                                Device.BeginInvokeOnMainThread(async () =>
                                {
                                    await registerViewModel.ExecuteLoadTownshipCommand(rec_state.DivisionId);
                                    var recTown = registerViewModel.townshipList.Where(x => x.Township_Id.Equals(TownshipItem.Township_Id)).FirstOrDefault();
                                    townshipPicker.SelectedItem = recTown;
                                });
                                File_Path = filepath;
                            }
                            else
                            {
                                await PopupNavigation.Instance.PushAsync(new MessagePopup(registerViewModel.MSG, "Warning"));
                                var divComboBox = Division.Where(x => x.NRCID.Equals(div.NRCID)).FirstOrDefault();
                                DivisionPick.SelectedItem = divComboBox;

                                // The township code picker gets the saved town object itself, not
                                // an item looked up by id as the other pickers do.
                                TownPick.SelectedItem = town;

                                var typeComboBox = Type.Where(x => x.NRCID.Equals(type.NRCID)).FirstOrDefault();
                                TypePick.SelectedItem = typeComboBox;

                                var custComboBox = registerViewModel.dataList.Where(x => x.ItemId.Equals(customerItem.ItemId)).FirstOrDefault();
                                customerPicker.SelectedItem = custComboBox;

                                var rec_state = registerViewModel.regionList.Where(x => x.DivisionId.Equals(RegionItem.DivisionId)).FirstOrDefault();
                                regionPicker.SelectedItem = rec_state;

                                Device.BeginInvokeOnMainThread(async () =>
                                {
                                    await registerViewModel.ExecuteLoadTownshipCommand(rec_state.DivisionId);
                                    var recTown = registerViewModel.townshipList.Where(x => x.Township_Id.Equals(TownshipItem.Township_Id)).FirstOrDefault();
                                    townshipPicker.SelectedItem = recTown;
                                });

                            }
                            File_Path = filepath;
                        }
                    }
                }
                catch (Exception)
                {
                    // Any exception inside validation or submission ends here with one generic
                    // popup, and nothing is registered unless the register call had already
                    // completed.
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        await PopupNavigation.Instance.PushAsync(new MessagePopup("Please fill all of your informations", "Warning"));
                    });
                }
            }
            else
            {
                // Shown only for a non-empty email that fails the pattern.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await PopupNavigation.Instance.PushAsync(new MessagePopup("Invalid Email, Please check your email!", "Warning"));
                });
            }

        }
        /// <summary>
        /// Switches to the standard NRC input: shows its grid, hides the free-text grid and clears
        /// OtherNumber. If clearing OtherNumber raises OtherNumber_Checked, that handler does
        /// nothing because its box is now unchecked, so the two handlers do not loop.
        /// </summary>
        void NRCNumber_Checked(object sender, System.EventArgs e)
        {
            if (NRCNumber.IsChecked)
            {
                NRCNumber_Grid.IsVisible = true;
                OtherNRCNumber_Grid.IsVisible = false;
                OtherNumber.IsChecked = false;
            }
        }
        /// <summary>
        /// Mirror of NRCNumber_Checked for the free-text NRC mode, which Button_Clicked detects
        /// through OtherNumber.IsChecked.
        /// </summary>
        void OtherNumber_Checked(object sender, System.EventArgs e)
        {
            if (OtherNumber.IsChecked)
            {
                NRCNumber_Grid.IsVisible = false;
                OtherNRCNumber_Grid.IsVisible = true;
                NRCNumber.IsChecked = false;
            }
        }

        /// <summary>
        /// Lets the user add a profile photo from the camera or the gallery, shows it in the
        /// profile image and stores its path in filepath for the upload after registration.
        /// DisableMultiClick makes a second tap return at once while the flag is set.
        /// </summary>
        async void Camera_Tapped(object sender, System.EventArgs e)
        {
            if (DisableMultiClick) return;
            DisableMultiClick = true;
            // DisplayActionSheet returns the text of the chosen button, including "Cancel"; the
            // comparisons below depend on these exact labels.
            var action = await DisplayActionSheet("Add Photo", "Cancel", null, "Pick a Photo from Gallery", "Take a Picture");
            if (!string.IsNullOrEmpty(action))
            {
                if(action.Equals("Take a Picture"))
                {
                    try
                    {
                        // The capture runs in a queued main-thread callback that is not awaited,
                        // so the code after this try resets DisableMultiClick as soon as the work
                        // is queued rather than when the photo flow ends. The outer catch only
                        // covers the queuing; errors inside the callback go to its own catch.
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            try
                            {
                                await CrossMedia.Current.Initialize();
                                // The camera path needs both an available camera and take-photo
                                // support.
                                if (!CrossMedia.Current.IsCameraAvailable || !CrossMedia.Current.IsTakePhotoSupported)
                                {
                                    await DisplayAlert("No Camera", ":( No camera available.", "OK");
                                    DisableMultiClick = false;
                                    return;
                                }
                                // The placeholder frame is hidden and the image view shown before
                                // the camera opens; the branches below keep or undo this depending
                                // on the result.
                                photoFrame.IsVisible = false;
                                profile.IsVisible = true;
                                // Front camera, small size, saved in a Members directory under the
                                // name profile.jpg.
                                file = await CrossMedia.Current.TakePhotoAsync(new StoreCameraMediaOptions
                                {
                                    DefaultCamera = CameraDevice.Front,
                                    PhotoSize = PhotoSize.Small,
                                    Directory = "Members",
                                    Name = "profile.jpg"
                                });
                                // Three outcomes: a new photo shows emptyFrame and goes on to set
                                // the image source; no photo but an earlier image still shown
                                // keeps that image and reports the error; no photo at all reports
                                // the error and brings the placeholder back.
                                if (file != null)
                                {
                                    emptyFrame.IsVisible = true;
                                }
                                else if (profile.Source != null)
                                {
                                    emptyFrame.IsVisible = true;
                                    // With four arguments DisplayAlert shows "Please Try Again"
                                    // and "OK" as its two buttons.
                                    await DisplayAlert("Error", "Could not get the photo", "Please Try Again", "OK");
                                    return;
                                }
                                else
                                {
                                    emptyFrame.IsVisible = false;
                                    await DisplayAlert("Error", "Could not get the photo", "Please Try Again", "OK");
                                    profile.IsVisible = false;
                                    photoFrame.IsVisible = true;

                                    return;
                                }
                                // The stream factory reads the file field when the image loads,
                                // not when this line runs, so it uses whichever MediaFile the
                                // field holds at that moment.
                                profile.Source = ImageSource.FromStream(() =>
                                    {
                                        return file.GetStream();
                                    });
                                // filepath is what Button_Clicked later checks before uploading.
                                filepath = file.Path;
                            }
                            catch (Exception)
                            {
                                await DisplayAlert("Error", "Could not get the photo", "Please Try Again", "OK");
                            }
                        });
                    }
                    catch (Exception) { }
                    DisableMultiClick = false;
                }
                else if (action.Equals("Pick a Photo from Gallery"))
                {
                    try
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            try
                            {
                                await CrossMedia.Current.Initialize();
                                // Gallery picking only needs pick-photo support; no camera is
                                // required.
                                if (!CrossMedia.Current.IsPickPhotoSupported)
                                {
                                    await DisplayAlert("Not supported", "Your device does not currently support this functionality", "OK");
                                    DisableMultiClick = false;
                                    return;
                                }
                                photoFrame.IsVisible = false;
                                profile.IsVisible = true;
                                // Picks an existing image at small size; the handling of the
                                // result matches the camera path.
                                file = await CrossMedia.Current.PickPhotoAsync(new PickMediaOptions
                                {
                                    PhotoSize = PhotoSize.Small
                                });
                                if (file != null)
                                {
                                    emptyFrame.IsVisible = true;
                                    DisableMultiClick = false;
                                }
                                else if (profile.Source != null)
                                {
                                    emptyFrame.IsVisible = true;
                                    await DisplayAlert("Error", "Could not get the photo", "Please Try Again", "OK");
                                    return;
                                }
                                else
                                {
                                    await DisplayAlert("Error", "Could not get the photo", "Please Try Again", "OK");
                                    photoFrame.IsVisible = true;
                                    emptyFrame.IsVisible = false;
                                    profile.IsVisible = false;
                                    return;
                                }
                                profile.Source = ImageSource.FromStream(() =>
                                    {
                                        return file.GetStream();
                                    });
                                filepath = file.Path;
                            }
                            catch (Exception)
                            {
                                await DisplayAlert("Error", "Could not get the photo", "Please Try Again", "OK");
                            }
                        });
                    }
                    catch (Exception) { }
                    DisableMultiClick = false;
                }
                // Also reached when Cancel was chosen, since that label matches neither branch.
                DisableMultiClick = false;
            }
        }
    }
}
