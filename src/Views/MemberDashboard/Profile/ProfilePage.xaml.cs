/*
 * Shows and edits the signed-in member's profile: name, address, region, township and photo. The
 * page binds to a ProfileViewModel for the member's data. It borrows a RegisterViewModel for the
 * region and township lists and for the photo upload. On appearing it loads the profile, waits for
 * the region list started in the constructor, then preselects the stored region and township. The
 * picker handlers keep RegionItem and TownshipItem as the current choices. The update handler
 * checks these and the text fields, uploads a newly chosen photo if there is one, and then saves
 * the info.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using FFImageLoading.Forms.Platform;
using DranoLia.Models.MemberDashboard;
using DranoLia.Models.MemberDashboard.Profile;
using DranoLia.Models.Register;
using DranoLia.Services.Settings;
using DranoLia.ViewModels.MemberDashboard;
using DranoLia.ViewModels.Register;
using DranoLia.Views.Main.MessagePopup;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DranoLia.Views.MemberDashboard.Profile
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ProfilePage : ContentPage
	{
        ProfileViewModel profileViewModel;
        RegisterViewModel registerViewModel;
        Info updateInfoItem;
        UploadItem uploadItem;
        /// <summary>
        /// Path of a photo taken or picked on this page. While it is empty the update handler skips
        /// the upload step.
        /// </summary>
        string filepath = string.Empty;
        MediaFile file;
        ISettingService settingService;
        /// <summary>
        /// Current region and township choices, read by the update check, which treats an id of
        /// zero as nothing chosen.
        /// </summary>
        State RegionItem = new State();
        Township TownshipItem = new Township();
        /// <summary>
        /// Starts as a completed task so OnAppearing can always await it, even before the queued
        /// region load below has replaced it.
        /// </summary>
        Task regionLoad = Task.CompletedTask;
        public ProfilePage()
        {
            try
            {
                CachedImageRenderer.Init(true);
                InitializeComponent();
                BindingContext = profileViewModel = new ProfileViewModel();
                registerViewModel = new RegisterViewModel();

                settingService = DependencyService.Get<ISettingService>();
                updateInfoItem = new Info();
                uploadItem = new UploadItem();

                // The region load is queued on the main thread and its task kept in regionLoad, so
                // OnAppearing can wait for the list before searching it.
                Device.BeginInvokeOnMainThread(() =>
                {
                    regionPicker.BindingContext = this.registerViewModel;
                    regionLoad = registerViewModel.ExecuteLoadRegionCommand();
                });   
            }
            catch (Exception e)
            {

            }
           
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            
            // Without internet access everything here is skipped, and neither picker gets a
            // preselected value.
            Device.BeginInvokeOnMainThread(async () =>
            {
                if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                {
                    await profileViewModel.ExecuteLoadItemsCommand();
                    // The region list must be loaded before it is searched for the member's stored
                    // StateID.
                    await regionLoad;

                    // FirstOrDefault yields null when no region has the stored StateID, and then
                    // neither picker is preselected.
                    var region = registerViewModel.regionList.Where(x => x.DivisionId.Equals(profileViewModel.StateID)).FirstOrDefault();

                    if (region != null)
                    {
                        // RegionItem and TownshipItem are not set in this method; they change only
                        // in the pickers' selection handlers and the refresh handlers.
                        regionPicker.SelectedItem = region;

                        townshipPicker.BindingContext = registerViewModel;

                        // Townships are loaded for the matched region and awaited before the
                        // member's TownshipID is looked up. If no township matches, the picker is
                        // set to null.
                        await registerViewModel.ExecuteLoadTownshipCommand(region.DivisionId);

                        var township = registerViewModel.townshipList.Where(x => x.Township_Id.Equals(profileViewModel.TownshipID)).FirstOrDefault();
                        townshipPicker.SelectedItem = township;

                    }
                }
            });

        }

        private void BackIcon_Tapped(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        private void Region_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // A null selection leaves the previous RegionItem in place.
                State obj = (State)regionPicker.SelectedItem;
                if (obj != null)
                {
                   var stateID = obj.DivisionId;
                   // The township load is queued rather than awaited, so RegionItem is recorded
                   // before the new township list arrives.
                   Device.BeginInvokeOnMainThread(async () =>
                   {
                       townshipPicker.BindingContext = registerViewModel;
                       await registerViewModel.ExecuteLoadTownshipCommand(stateID);
                   });

                    RegionItem = obj;
                }
            }
            catch (Exception ex)
            {

            }

        }

        private void Township_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                Township obj = (Township)townshipPicker.SelectedItem;
                // Only a non-null choice is recorded, so emptying the township list does not reset
                // TownshipItem; RegionRefresh_Tapped zeroes its id instead.
                if (obj != null)
                {
                    TownshipItem = obj;
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Set while a region refresh tap is handled, so that repeat taps return at once.
        /// </summary>
        bool DisableMultiClickRegion = false;

        private async void RegionRefresh_Tapped(object sender, EventArgs e)
        {
            if (DisableMultiClickRegion)
                return;
            DisableMultiClickRegion = true;
            try
            {
                await RegionRefreshBtn.ScaleTo(1.2, 50);
                await RegionRefreshBtn.ScaleTo(1.0, 100);
                // This work is queued and runs after the flag is reset at the end of the method,
                // so the flag guards the pulse animation but not the reload.
                Device.BeginInvokeOnMainThread(() =>
                {
                    // When a region was chosen, its id and the township id are zeroed and the
                    // township list emptied. The update check then fails until both are picked
                    // again after the reload.
                    if (RegionItem.DivisionId != 0)
                    {
                        RegionItem.DivisionId = 0;
                        TownshipItem.Township_Id = 0;
                        registerViewModel.townshipList.Clear();
                        townshipPicker.ItemsSource = registerViewModel.townshipList;
                    }


                    regionPicker.BindingContext = registerViewModel;
                    // The command is executed without being awaited, so the region list fills in
                    // later.
                    registerViewModel.LoadAllRegionCommand.Execute(null);
                });
            }
            catch (Exception ex)
            {

            }
            DisableMultiClickRegion = false;
        }

        bool DisableMultiClickTownship = false;
        private async void TownshipRefresh_Tapped(object sender, EventArgs e)
        {
            if (DisableMultiClickTownship)
                return;
            DisableMultiClickTownship = true;
            try
            {
                await TownshipRefreshBtn.ScaleTo(1.2, 50);
                await TownshipRefreshBtn.ScaleTo(1.0, 100);

                Device.BeginInvokeOnMainThread(async () =>
                {
                    // With no chosen region (id 0) there is nothing to load townships for, so the
                    // tap only plays the animation.
                    if (RegionItem.DivisionId != 0)
                    {
                        townshipPicker.BindingContext = registerViewModel;
                        await registerViewModel.ExecuteLoadTownshipCommand(RegionItem.DivisionId);
                        // The township id is zeroed after the reload, so a township must be picked
                        // again before the update check passes.
                        TownshipItem.Township_Id = 0;
                    }
                });
            }
            catch (Exception ex)
            {

            }
            DisableMultiClickTownship = false;
        }
        /// <summary>
        /// Guard for the photo action sheet; it is cleared again at the end of Camera_Tapped
        /// whatever option was taken.
        /// </summary>
        bool DisableMultiClick = false;

        private async void Camera_Tapped(object sender, EventArgs e)
        {
            if (DisableMultiClick)
                return;
            DisableMultiClick = true;
            string action = await DisplayActionSheet("Add Photo",
                "Cancel", null,
                "Pick a Photo from Gallery", "Take a Picture");

            // Cancel returns the cancel text, which matches neither option, so it falls through to
            // the reset at the end.
            if (!string.IsNullOrEmpty(action))
            {
                if (action.Equals("Take a Picture"))
                {
                    try
                    {
                        await Device.InvokeOnMainThreadAsync(async () =>
                          {
                              try
                              {
                                  await CrossMedia.Current.Initialize();

                                  if (!CrossMedia.Current.IsCameraAvailable || !CrossMedia.Current.IsTakePhotoSupported)
                                  {
                                      await DisplayAlert("No Camera", ":( No camera available.", "OK");
                                      DisableMultiClick = false;
                                      return;
                                  }
                                  // The image is shown before the camera opens. If no photo comes
                                  // back, it is hidden again only when it had no earlier source.
                                  profile.IsVisible = true;
                                  // Uses the front camera at small size and saves the photo as
                                  // profile.jpg in a Members directory.
                                  file = await CrossMedia.Current.TakePhotoAsync(new StoreCameraMediaOptions
                                  {
                                      DefaultCamera = CameraDevice.Front,
                                      PhotoSize = PhotoSize.Small,
                                      Directory = "Members",
                                      Name = "profile.jpg"
                                  });

                                  if (file == null)
                                  {
                                      if (profile.Source == null)
                                      {
                                          profile.IsVisible = false;
                                      }

                                      await DisplayAlert("Error", "Could not get the photo", "Please Try Again", "OK");
                                      return;
                                  }
                                  // The stream is read from the captured file when the image
                                  // loads. The path is kept for the upload in UpdateInfo_Clicked.
                                  profile.Source = ImageSource.FromStream(() =>
                                  {
                                      return file.GetStream();
                                  });

                                  filepath = file.Path;
                              }
                              catch (Exception ex)
                              {
                                  await DisplayAlert("Error", "Could not get the photo", "Please Try Again", "OK");
                              }
                          });
                    }
                    catch (Exception)
                    {

                    }
                    DisableMultiClick = false;
                }
                else if (action.Equals("Pick a Photo from Gallery"))
                {
                    try
                    {
                        await Device.InvokeOnMainThreadAsync(async () =>
                          {
                              try
                              {
                                  await CrossMedia.Current.Initialize();

                                  if (!CrossMedia.Current.IsPickPhotoSupported)
                                  {
                                      await DisplayAlert("Not supported", "Your device does not currently support this functionality", "OK");
                                      DisableMultiClick = false;
                                      return;
                                  }
                                  profile.IsVisible = true;
                                  // A gallery pick is scaled to the same small size as a camera
                                  // photo.
                                  file = await CrossMedia.Current.PickPhotoAsync(new Plugin.Media.Abstractions.PickMediaOptions
                                  {
                                      PhotoSize = PhotoSize.Small,
                                  });

                                  if (file == null)
                                  {
                                      if (profile.Source == null)
                                      {
                                          profile.IsVisible = false;
                                      }

                                      await DisplayAlert("Error", "Could not get the photo", "Please Try Again", "OK");
                                      DisableMultiClick = false;
                                      return;
                                  }
                                  profile.Source = ImageSource.FromStream(() =>
                                  {
                                      return file.GetStream();
                                  });

                                  filepath = file.Path;
                              }
                              catch (Exception ex)
                              {
                                  await DisplayAlert("Error", "Could not get the photo", "Please Try Again", "OK");
                              }
                          });
                    }
                    catch (Exception)
                    {

                    }

                    DisableMultiClick = false;
                }
            }
            DisableMultiClick = false;
        }
        bool DisableMultiClickUpdate = false;

        private void UpdateInfo_Clicked(object sender, EventArgs e)
        {
            // The whole handler is queued on the main thread, and the multi-click guard is checked
            // inside the queued work.
            Device.BeginInvokeOnMainThread(async () =>
            {
                if (DisableMultiClickUpdate)
                    return;
                DisableMultiClickUpdate = true;

                bool doAhead = true;
                // Checks run in the order name, address, region, township, and only the first
                // failure shows a warning. For example, a region with id 5 and a name, but
                // township id 0 after a township refresh, reaches the township warning.
                if (string.IsNullOrEmpty(nameLabel.Text))
                {
                    await PopupNavigation.Instance.PushAsync(new MessagePopup("Please fill your name!", "Warning"), true);
                    doAhead = false;
                    DisableMultiClickUpdate = false;
                }else if (string.IsNullOrEmpty(addressLabel.Text))
                {
                    await PopupNavigation.Instance.PushAsync(new MessagePopup("Please fill your address!", "Warning"), true);
                    doAhead = false;
                    DisableMultiClickUpdate = false;
                }else if (RegionItem.DivisionId == 0 || RegionItem.Division_Name == null || RegionItem.Division_Name.Equals(string.Empty))
                {
                    await PopupNavigation.Instance.PushAsync(new MessagePopup("Please choose Region/State!", "Warning!"), true);
                    doAhead = false;
                    DisableMultiClickUpdate = false;
                }else if (TownshipItem.Township_Id == 0 || TownshipItem.Township_Name == null || TownshipItem.Township_Name.Equals(string.Empty))
                {
                    await PopupNavigation.Instance.PushAsync(new MessagePopup("Please choose Township!", "Warning!"), true);
                    doAhead = false;
                    DisableMultiClickUpdate = false;
                }



                if (doAhead)
                {
                    // With a new photo path, the photo is uploaded first using the member id and
                    // access token from settings. The info is saved only if the upload reports
                    // Success; otherwise nothing is saved.
                    if (filepath != string.Empty)
                    {
                        
                        uploadItem.filepath = filepath;
                        uploadItem.memberID = settingService.LoginUserID;
                        uploadItem.token = settingService.AuthAccessToken;
                        registerViewModel.uploadItem = uploadItem;
                        await registerViewModel.ExecuteUploadPhotoCommand();

                        if (registerViewModel.Status == (int)Enumerations.Status.Success)
                        {
                            updateInfoItem.Name = nameLabel.Text;
                            updateInfoItem.Address = addressLabel.Text;
                            updateInfoItem.DivisionId = RegionItem.DivisionId;
                            updateInfoItem.TownshipId = TownshipItem.Township_Id;

                            profileViewModel.updateInfoItem = updateInfoItem;
                            // The save command is executed without being awaited, so the guard
                            // flag is reset before the save finishes.
                            profileViewModel.UpdateItemsCommand.Execute(null);
                        }
                    }
                    else
                    {
                        // Without a new photo, the same four fields are saved directly.
                        updateInfoItem.Name = nameLabel.Text;
                        updateInfoItem.Address = addressLabel.Text;
                        updateInfoItem.DivisionId = RegionItem.DivisionId;
                        updateInfoItem.TownshipId = TownshipItem.Township_Id;

                        profileViewModel.updateInfoItem = updateInfoItem;
                        profileViewModel.UpdateItemsCommand.Execute(null);
                    }

                }

                DisableMultiClickUpdate = false;
            });
        }
    }
}
