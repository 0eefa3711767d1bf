/*
 * Code-behind event handlers for a member card registration form. The region picker drives the
 * township list, and two refresh buttons reload those lists. Two check boxes switch between a
 * composed NRC and a free-text one. A photo can be taken or picked. The submit handler validates
 * the form and saves it through cardRegisterViewModel. Pickers, entries and the view models are
 * shared page members. RegionItem, TownshipItem, file and path carry state between handlers, and
 * submit reads the region and township IDs, and the photo path, that the other handlers left
 * behind.
 */
using FFImageLoading.Forms.Platform;
using DranoLia.Models.Register;
using DranoLia.ViewModels;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Rg.Plugins.Popup.Services;
using System;
using System.IO;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DranoLia.Views.MemberCardRegister
{
    public partial class MemberCardRegisterPage : ContentPage
    {
        /// <summary>
        /// Runs when the user picks a region: remembers it in RegionItem and loads that region's
        /// townships so the township picker only offers matching entries.
        /// </summary>
        void Region_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Copied out of the selected State before the deferred lambda runs, so the township
            // load uses the region chosen at this moment.
            int stateID;
            try
            {
                var data = (State)regionPicker.SelectedItem;
                if (data != null)
                {
                    stateID = data.DivisionId;
                    // The township load is queued on the UI thread. RegionItem below is set first,
                    // synchronously, so submit sees the new region even before the township list
                    // has arrived.
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        // Binding the township picker to the register view model lets its items
                        // follow the list that ExecuteLoadTownshipCommand fills.
                        townshipPicker.BindingContext = registerViewModel;

                        await registerViewModel.ExecuteLoadTownshipCommand(stateID);
                    });
                    RegionItem = data;
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Keeps TownshipItem in step with the picker. A null selection, as when the list is
        /// cleared, leaves the previous TownshipItem in place.
        /// </summary>
        void Township_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var data = (Township)townshipPicker.SelectedItem;
                if (data != null)
                {
                    TownshipItem = data;
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Reloads the region list from the view model. If a region was already chosen, it first
        /// clears the region and township choice so the user must pick both again.
        /// </summary>
        async void RegionRefresh_Tapped(object sender, EventArgs e)
        {
            try
            {
                // The flag blocks repeat taps while the two scale animations play. It is cleared
                // right after the reload is queued, not after the reload finishes.
                if(DisableMultiClickRegion)
                {
                    return;
                }

                DisableMultiClickRegion = true;
                // Grows the button to 120% in 50 ms and back in 100 ms as tap feedback. Both
                // animations are awaited before any data work is queued.
                await RegionRefreshBtn.ScaleTo(1.2, 50);
                await RegionRefreshBtn.ScaleTo(1, 100);

                Device.BeginInvokeOnMainThread(() =>
                {
                    // Zeroing the IDs makes submit reject region and township until new ones are
                    // chosen. Clearing townshipList and reassigning ItemsSource empties the
                    // township picker.
                    if (RegionItem.DivisionId != 0)
                    {
                        RegionItem.DivisionId = 0;
                        TownshipItem.Township_Id = 0;
                        registerViewModel.townshipList.Clear();
                        townshipPicker.ItemsSource = registerViewModel.townshipList;
                    }

                    // The region picker is rebound before LoadAllRegionCommand runs so it shows
                    // the refreshed list.
                    regionPicker.BindingContext = registerViewModel;
                    registerViewModel.LoadAllRegionCommand.Execute(null);
                });

                DisableMultiClickRegion = false;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Reloads the townships for the current region, guarded against repeat taps the same way
        /// as the region refresh. It does nothing if no region is selected (DivisionId 0).
        /// </summary>
        async void TownshipRefresh_Tapped(object sender, EventArgs e)
        {
            try
            {
                if (DisableMultiClickTownship)
                {
                    return;
                }

                DisableMultiClickTownship = true;
                await TownshipRefreshBtn.ScaleTo(1.2, 50);
                await TownshipRefreshBtn.ScaleTo(1, 100);

                Device.BeginInvokeOnMainThread(async () =>
                {
                    if (RegionItem.DivisionId != 0)
                    {
                        townshipPicker.BindingContext = registerViewModel;

                        // The list is reloaded first and TownshipItem.Township_Id is set to 0
                        // afterwards, so submit asks for a township to be chosen again from the
                        // fresh list.
                        await registerViewModel.ExecuteLoadTownshipCommand(RegionItem.DivisionId);
                        TownshipItem.Township_Id = 0;
                    }
                });

                DisableMultiClickTownship = false;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Strips every non-digit as the user types. For example "12a3" becomes "123". Setting Text
        /// raises this handler again, and the digits-only text then passes the check and stops the
        /// loop.
        /// </summary>
        void NRC_TextChanged(System.Object sender, Xamarin.Forms.TextChangedEventArgs e)
        {
            //NRC number accepts digits only
            if (!System.Text.RegularExpressions.Regex.IsMatch(e.NewTextValue, @"^[0-9]+$", System.Text.RegularExpressions.RegexOptions.CultureInvariant))
            {
                (sender as DranoLia.Controls.CustomEntry).Text = System.Text.RegularExpressions.Regex.Replace(e.NewTextValue, "[^0-9]", "");
            }
        }

        /// <summary>
        /// Validates the form and, on success, builds a CardRegisterModel and saves it. Only the
        /// first failing check is reported. After a successful save it uploads the photo if there
        /// is one, then replaces the main page. After a failed save it restores the picker
        /// selections so the user can correct and resubmit.
        /// </summary>
        async void Button_Clicked(object sender, EventArgs e)
        {
            bool isValidEmail = false;
            bool allsuccess = true;

            if (!string.IsNullOrEmpty(Email.Text))
            {
                isValidEmail = System.Text.RegularExpressions.Regex.Match(Email.Text,
                       @"^([\w\.\-]+)@([\w\-]+)((\.(\w){2,})+)$").Success;
            }
            else
            {
                isValidEmail = true;
            }
            
            if (isValidEmail)
            {
                try
                {
                    // path keeps its earlier value when no new photo was taken or picked in this
                    // session.
                    if(file != null)
                    {
                        path = file.Path;
                    }

                    CachedImageRenderer.Init(true);

                    // Age in whole years. The year difference is reduced by one if this year's
                    // birthday is still ahead. If today is 1 March of year Y and the birth date is
                    // 15 September of Y-18, the difference is 18, but the birth date is later than
                    // 1 March of Y-18, so Age becomes 17 and the registration is refused.
                    DateTime dtcomp = DOBPicker.Date;
                    Age = DateTime.Today.Year - dtcomp.Year;
                    if (dtcomp.Date > DateTime.Today.AddYears(-Age)) Age--;

                    // The three NRC pickers give the prefix parts of a composed NRC. They stay
                    // null when nothing is chosen, which the standard-NRC branch checks.
                    div = DivisionPick.SelectedItem as NRCModel;
                    town = TownPick.SelectedItem as NRCModel;
                    type = TypePick.SelectedItem as NRCModel;

                    customerItem = customerPicker.SelectedItem as Datum;

                    // Free-text NRC branch. The checks run in order and stop at the first failure.
                    // Some warnings are awaited directly and others are queued on the UI thread,
                    // but each failure sets allsuccess to false.
                    if (OtherNumber.IsChecked)
                    {
                        //NRC Check
                        if (OtherNRCNumber.Text.Equals(string.Empty))
                        {
                            allsuccess = false;
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                await PopupNavigation.Instance.PushAsync(new Main.MessagePopup.MessagePopup("Please fill valid data in other NRC format!", "Warning"));
                            });
                        }
                        else if (string.IsNullOrEmpty(Name.Text))
                        {
                            await PopupNavigation.Instance.PushAsync(new Main.MessagePopup.MessagePopup("Please fill your name!", "Warning"));
                            allsuccess = false;
                        }
                        else if (Age < 18)
                        {
                            await PopupNavigation.Instance.PushAsync(new Main.MessagePopup.MessagePopup("You must be 18 Years old to register.Please select your Birthday again!", "Warning"));
                            allsuccess = false;
                        }
                        else if (customerItem == null || customerItem.Item == null || customerItem.Item.Equals(string.Empty))
                        {
                            allsuccess = false;
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                await PopupNavigation.Instance.PushAsync(new Main.MessagePopup.MessagePopup("Please choose Customer Type!", "Warning"));
                            });
                        }
                        else if (Address.Text.Equals(string.Empty))
                        {
                            allsuccess = false;
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                await PopupNavigation.Instance.PushAsync(new Main.MessagePopup.MessagePopup("Please fill your address!", "Warning"));
                            });
                        }
                        else if (RegionItem.DivisionId == 0 || RegionItem.Division_Name == null || RegionItem.Division_Name.Equals(string.Empty))
                        {
                            allsuccess = false;
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                await PopupNavigation.Instance.PushAsync(new Main.MessagePopup.MessagePopup("Please choose Region/State!", "Warning"));
                            });
                        }
                        else if (TownshipItem.Township_Id == 0 || TownshipItem.Township_Name == null || TownshipItem.Township_Name.Equals(string.Empty))
                        {
                            allsuccess = false;
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                await PopupNavigation.Instance.PushAsync(new Main.MessagePopup.MessagePopup("Please choose Township!", "Warning"));
                            });
                        }
                        else if (Telephone.Text == null && Email.Text != null)
                        {
                            Telephone.Text = "";
                            allsuccess = true;
                        }
                        else if (Telephone.Text != null && Email.Text == null)
                        {
                            Email.Text = "";
                            allsuccess = true;
                        }
                        else if (Telephone.Text != null && Email.Text != null)
                        {
                            allsuccess = true;
                        }
                        else
                        {
                            await PopupNavigation.Instance.PushAsync(new Main.MessagePopup.MessagePopup("Please fill in all required fields!", "Warning"));
                            allsuccess = false;
                        }
                    }
                    else
                    {
                        // Standard NRC branch. It has the same checks as the free-text branch, but
                        // the NRC check follows name and age and requires all three NRC pickers
                        // and the number entry.
                        if (string.IsNullOrEmpty(Name.Text))
                        {
                            await PopupNavigation.Instance.PushAsync(new Main.MessagePopup.MessagePopup("Please fill your name!", "Warning"));
                            allsuccess = false;
                        }
                        else if (Age < 18)
                        {
                            await PopupNavigation.Instance.PushAsync(new Main.MessagePopup.MessagePopup("You must be 18 Years old to register.Please select your Birthday again!", "Warning"));
                            allsuccess = false;
                        }
                        else if (div == null || town == null || type == null || NRCNumberEntry.Text.Equals(string.Empty))
                        {
                            // Replaces the picker parts with empty NRCModel instances. The form is
                            // rejected here anyway, so these are never used to build an NRC in
                            // this call.
                            div = new NRCModel();
                            town = new NRCModel();
                            type = new NRCModel();

                            allsuccess = false;
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                await PopupNavigation.Instance.PushAsync(new Main.MessagePopup.MessagePopup("Please fill valid NRC!", "Warning"));
                            });
                        }
                        else if (customerItem == null || customerItem.Item == null || customerItem.Item.Equals(string.Empty))
                        {
                            allsuccess = false;
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                await PopupNavigation.Instance.PushAsync(new Main.MessagePopup.MessagePopup("Please choose Customer Type!", "Warning"));
                            });
                        }
                        else if (Address.Text.Equals(string.Empty))
                        {
                            allsuccess = false;
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                await PopupNavigation.Instance.PushAsync(new Main.MessagePopup.MessagePopup("Please fill your address!", "Warning"));
                            });
                        }
                        else if (RegionItem.DivisionId == 0 || RegionItem.Division_Name == null || RegionItem.Division_Name.Equals(string.Empty))
                        {
                            allsuccess = false;
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                await PopupNavigation.Instance.PushAsync(new Main.MessagePopup.MessagePopup("Please choose Region/State!", "Warning"));
                            });
                        }
                        else if (TownshipItem.Township_Id == 0 || TownshipItem.Township_Name == null || TownshipItem.Township_Name.Equals(string.Empty))
                        {
                            allsuccess = false;
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                await PopupNavigation.Instance.PushAsync(new Main.MessagePopup.MessagePopup("Please choose Township!", "Warning"));
                            });
                        }
                        else if (Telephone.Text == null && Email.Text != null)
                        {
                            Telephone.Text = "";
                            allsuccess = true;
                        }
                        else if (Telephone.Text != null && Email.Text == null)
                        {
                            Email.Text = "";
                            allsuccess = true;
                        }
                        else if (Telephone.Text != null && Email.Text != null)
                        {
                            allsuccess = true;
                        }
                        else
                        {
                            await PopupNavigation.Instance.PushAsync(new Main.MessagePopup.MessagePopup("Please fill in all required fields!", "Warning"));
                            allsuccess = false;
                        }
                    }

                    // Reached only when a chain ended in a success branch. The model takes entry
                    // values as they stand, including "" for an omitted phone or email.
                    if (allsuccess)
                    {
                        Models.CardRegister.CardRegisterModel cardRegisterModel = new Models.CardRegister.CardRegisterModel();
                        cardRegisterModel.LoginName = Name.Text;
                        cardRegisterModel.date_of_birth = DOBPicker.Date;
                        cardRegisterModel.phone = Telephone.Text;
                        cardRegisterModel.mail = Email.Text;
                        cardRegisterModel.address = Address.Text;
                        if (OtherNumber.IsChecked)
                        {
                            // A free-text NRC is sent trimmed, with nrctype fixed at 1.
                            cardRegisterModel.NRC = OtherNRCNumber.Text.Trim();
                            cardRegisterModel.nrctype = 1;
                        }
                        else
                        {
                            // A standard NRC is the concatenation of the division, town and type
                            // names followed by the digits, and nrctype is the chosen type's
                            // NRCID.
                            cardRegisterModel.NRC = div.NRCName + town.NRCName + type.NRCName + NRCNumberEntry.Text;
                            cardRegisterModel.nrctype = type.NRCID;

                        }
                        cardRegisterModel.customer_type = customerItem.ItemId;
                        cardRegisterModel.DivisionID = RegionItem.DivisionId;
                        cardRegisterModel.TownshipID = TownshipItem.Township_Id;

                        filepath = path;

                        // The save result is read from the view model's Status, MSG, MemberID and
                        // Token fields after the await, not from a return value.
                        await cardRegisterViewModel.ExecuteSaveCardUserRegister(cardRegisterModel);

                        if (cardRegisterViewModel.Status == (int)Enumerations.Status.Success)
                        {
                            // A photo is uploaded only when a path is present. It needs the
                            // MemberID and Token returned by the save, so the upload must come
                            // after a successful save.
                            if(filepath != string.Empty)
                            {
                                cardRegisterViewModel.uploadItem = new Models.MemberDashboard.UploadItem
                                {
                                    filepath = filepath,
                                    memberID = cardRegisterViewModel.MemberID,
                                    token = cardRegisterViewModel.Token
                                };

                                await cardRegisterViewModel.ExecuteCardUserUploadPhotoCommand();
                                if (cardRegisterViewModel.ImageStatus == (int)Enumerations.Status.Success)
                                {
                                    await PopupNavigation.Instance.PushAsync(new Main.MessagePopup.MessagePopup("Successfully Registered!", "success"));
                                    // Marking the profile status as "no_need" and swapping
                                    // MainPage ends the registration flow. The same steps follow a
                                    // save without a photo.
                                    settingService.CompleteProfile_Status = "no_need";
                                    Application.Current.MainPage = new Main.MainPage();
                                }
                                else
                                {
                                    // The member is saved but the photo failed. The page stays
                                    // open and shows the upload message.
                                    await PopupNavigation.Instance.PushAsync(new Main.MessagePopup.MessagePopup(cardRegisterViewModel.ImageMSG, "Warning"));
                                }
                            }
                            else
                            {
                                //Upload Image Empty return true
                                await PopupNavigation.Instance.PushAsync(new Main.MessagePopup.MessagePopup("Successfully Registered!", "success"));
                                settingService.CompleteProfile_Status = "no_need";
                                Application.Current.MainPage = new Main.MainPage();
                            }
                           
                        }
                        else
                        {
                            //Register Alert Data
                            if (OtherNumber.IsChecked)
                            {
                                await PopupNavigation.Instance.PushAsync(new Main.MessagePopup.MessagePopup(cardRegisterViewModel.MSG, "Warning"));
                                var SelectedCustomer = registerViewModel.dataList.Where(x => x.ItemId.Equals(customerItem.ItemId)).FirstOrDefault();
                                customerPicker.SelectedItem = SelectedCustomer;

                                var SelectedRegionState = registerViewModel.regionList.Where(x => x.DivisionId == RegionItem.DivisionId).FirstOrDefault();

                                regionPicker.SelectedItem = SelectedRegionState;

                                // The township list depends on the region, so it is reloaded for
                                // the restored region before the previous township can be found in
                                // it and selected.
                                Device.BeginInvokeOnMainThread(async () =>
                                {
                                    townshipPicker.BindingContext = registerViewModel;
                                    await registerViewModel.ExecuteLoadTownshipCommand(SelectedRegionState.DivisionId);
                                    var SelectedTownship = registerViewModel.townshipList.Where(x => x.Township_Id == TownshipItem.Township_Id).FirstOrDefault();
                                    townshipPicker.SelectedItem = SelectedTownship;
                                });

                                if (file != null)
                                {
                                    path = file.Path;
                                }
                            }
                            else
                            {
                                await PopupNavigation.Instance.PushAsync(new Main.MessagePopup.MessagePopup(cardRegisterViewModel.MSG, "Warning"));
                                // Division and type are matched by NRCID in the page's Division
                                // and Type lists. The town picker is given the previously selected
                                // object directly.
                                var SelectedDivision = Division.Where(x => x.NRCID.Equals(div.NRCID)).FirstOrDefault();
                                var SelectedType = Type.Where(x => x.NRCID.Equals(type.NRCID)).FirstOrDefault();

                                DivisionPick.SelectedItem = SelectedDivision;
                                TownPick.SelectedItem = town;
                                TypePick.SelectedItem = SelectedType;

                                var SelectedCustomer = registerViewModel.dataList.Where(x => x.ItemId.Equals(customerItem.ItemId)).FirstOrDefault();

                                customerPicker.SelectedItem = SelectedCustomer;

                                var SelectedRegionState = registerViewModel.regionList.Where(x => x.DivisionId == RegionItem.DivisionId).FirstOrDefault();

                                regionPicker.SelectedItem = SelectedRegionState;

                                Device.BeginInvokeOnMainThread(async () =>
                                {
                                    townshipPicker.BindingContext = registerViewModel;
                                    await registerViewModel.ExecuteLoadTownshipCommand(SelectedRegionState.DivisionId);
                                    var SelectedTownship = registerViewModel.townshipList.Where(x => x.Township_Id == TownshipItem.Township_Id).FirstOrDefault();
                                    townshipPicker.SelectedItem = SelectedTownship;
                                });

                                if (file != null)
                                {
                                    path = file.Path;
                                }

                            }

                        }

                    }
                }
                catch(Exception)
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        await PopupNavigation.Instance.PushAsync(new Main.MessagePopup.MessagePopup("Please fill all of your informations", "Warning"));
                    });
                }
            }
            else
            {
                // Invalid email: nothing else is checked or saved.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await PopupNavigation.Instance.PushAsync(new Main.MessagePopup.MessagePopup("Invalid Email, Please check your email!", "Warning"));
                });
            }
        }

        /// <summary>
        /// The two check boxes act as a pair. Checking one shows its grid, hides the other grid and
        /// unchecks the other box. That uncheck raises the other handler, which does nothing
        /// because its box is now unchecked.
        /// </summary>
        void NRCNumber_Checked(object sender, EventArgs e)
        {
            if (NRCNumber.IsChecked)
            {
                NRCNumber_Grid.IsVisible = true;
                OtherNRCNumber_Grid.IsVisible = false;
                OtherNumber.IsChecked = false;
            }
        }

        void OtherNumber_Checked(object sender, EventArgs e)
        {
            if (OtherNumber.IsChecked)
            {
                NRCNumber_Grid.IsVisible = false;
                OtherNRCNumber_Grid.IsVisible = true;
                NRCNumber.IsChecked = false;
            }
        }

        /// <summary>
        /// DisplayActionSheet returns the chosen button's text. Cancel or dismissal matches no
        /// case, so nothing happens.
        /// </summary>
        async void Camera_Tapped(object sender, EventArgs e)
        {
            string action = await this.DisplayActionSheet("Add Photo", "Cancel", null, "Pick a Photo from Gallery", "Take a Picture");
            switch(action)
            {
                case "Take a Picture":
                    TakePicture();
                    break;
                case "Pick a Photo from Gallery":
                    PickPicture();
                    break;
            }
        }

        /// <summary>
        /// Opens the camera and, on success, stores the result in file and shows it in the profile
        /// image. Submit later reads the photo path from file.
        /// </summary>
        void TakePicture()
        {
            try
            {
                // The work is queued on the UI thread. The inner try reports camera errors in an
                // alert, while the outer try only covers queuing.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    try
                    {
                        //launches camera app to take a photo
                        await CrossMedia.Current.Initialize();

                        if (!CrossMedia.Current.IsCameraAvailable || !CrossMedia.Current.IsTakePhotoSupported)
                        {
                            await this.DisplayAlert("No Camera", ":( No camera available.", "OK");
                            return;
                        }
                        
                        // The preview image replaces the placeholder frame before the camera
                        // opens. The null-result branch below puts the placeholder back if there
                        // is no photo to show.
                        photoFrame.IsVisible = false;
                        profile.IsVisible = true;

                        // Front camera, small size, saved under the Members directory as
                        // profile.jpg.
                        var taken = await CrossMedia.Current.TakePhotoAsync(new Plugin.Media.Abstractions.StoreCameraMediaOptions
                        {
                            DefaultCamera = CameraDevice.Front,
                            PhotoSize = PhotoSize.Small,
                            Directory = "Members",
                            Name = "profile.jpg"
                        });

                        
                        // A null result (for example a cancelled capture) keeps the earlier photo
                        // if the preview already has one. Otherwise it restores the placeholder
                        // view.
                        if (taken != null)
                        {
                            file = taken;
                            emptyFrame.IsVisible = true;
                        }
                        else
                        {
                            if (profile.Source != null)
                            {
                                emptyFrame.IsVisible = true;
                                // With four arguments DisplayAlert shows "Please Try Again" and
                                // "OK" as its two buttons.
                                await this.DisplayAlert("Error", "Could not get the photo", "Please Try Again", "OK");
                                return;
                            }
                            else
                            {
                                emptyFrame.IsVisible = false;
                                await this.DisplayAlert("Error", "Could not get the photo", "Please Try Again", "OK");
                                profile.IsVisible = false;
                                photoFrame.IsVisible = true;
                                return;
                            }

                        }
                        // The stream factory calls file.GetStream each time the image loads,
                        // reading whatever file holds at that moment.
                        profile.Source = ImageSource.FromStream(() =>
                        {
                            return file.GetStream();
                        });
                    }
                    catch (Exception)
                    {
                        await this.DisplayAlert("Error", "Could not get the photo", "Please Try Again", "OK");
                    }
                });
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Gallery counterpart of TakePicture. It uses the same UI-thread queuing, the same preview
        /// switching and the same handling of a null result, and it stores the picked photo in file
        /// for submit.
        /// </summary>
        void PickPicture()
        {
            try
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    try
                    {
                        // The plugin is initialized before IsPickPhotoSupported is checked. On
                        // unsupported devices the method stops before any view changes.
                        await CrossMedia.Current.Initialize();

                        if (!CrossMedia.Current.IsPickPhotoSupported)
                        {
                            await this.DisplayAlert("Not supported", "Your device does not currently support this functionality", "OK");
                            return;
                        }


                        photoFrame.IsVisible = false;
                        profile.IsVisible = true;

                        // Get the file.
                        var picked = await CrossMedia.Current.PickPhotoAsync(new Plugin.Media.Abstractions.PickMediaOptions
                        {
                            PhotoSize = PhotoSize.Small
                        });

                        // A null result means nothing was picked. The earlier photo is kept if one
                        // is shown, otherwise the placeholder frame is restored.
                        if (picked != null)
                        {
                            file = picked;
                            emptyFrame.IsVisible = true;

                        }
                        else
                        {
                            if (profile.Source != null)
                            {
                                emptyFrame.IsVisible = true;
                                await this.DisplayAlert("Error", "Could not get the photo", "Please Try Again", "OK");
                                return;
                            }
                            else
                            {
                                await this.DisplayAlert("Error", "Could not get the photo", "Please Try Again", "OK");
                                photoFrame.IsVisible = true;
                                emptyFrame.IsVisible = false;
                                profile.IsVisible = false;
                                return;
                            }

                        }
                        // Display an image.
                        profile.Source = ImageSource.FromStream(() =>
                        {

                            return file.GetStream();

                        });
                    }
                    catch(Exception)
                    {
                        await this.DisplayAlert("Error", "Could not get the photo", "Please Try Again", "OK");
                    }
                });
            }
            catch(Exception)
            {
            }
        }
    }
}
