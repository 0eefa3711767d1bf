/*
 * Registration form for a new member, built with the OTP model from the previous step. Password
 * boxes recolour as the user types, a camera icon takes or picks a profile photo kept in a shared
 * field, and the register handler checks the name, matching passwords, length and an age of at
 * least 18 from the birth-date picker. When all checks pass it fills a registration model with the
 * stored OTP code; otherwise it shows one warning chosen by the first failed condition in a fixed
 * order.
 */
using FFImageLoading.Forms.Platform;
using Plugin.InputKit.Shared.Controls;
using Plugin.InputKit.Shared.Validations;
using Plugin.LatestVersion;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Rg.Plugins.Popup.Services;
using System;
using System.Text.RegularExpressions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DranoLia.Views.Create
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CreatePage : ContentPage
    {
        private string path = string.Empty;
        private Models.OTP.OTPModel otpitem;
        /// <summary>
        /// Written by both photo paths and read by the register handler and the image stream
        /// callbacks, so the most recent capture or pick wins.
        /// </summary>
        MediaFile file;
        int Age;
        Regex Rx;
        public CreatePage(Models.OTP.OTPModel item)
        {
            CachedImageRenderer.Init(true);
            InitializeComponent();
            try
            {
                otpitem = item;
            }
            catch (Exception)
            {
            }
        }


        private void Password_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Green needs at least six characters and at least one lowercase ASCII letter:
            // "abc123" is green, while "ABC123" and "abc" are red. Only the colour changes; typing
            // is never blocked.
            Regex r1 = new Regex(@".{6,}");
            Regex r2 = new Regex("[a-z]+");
            if (r1.IsMatch(this.Password.Text) && r2.IsMatch(this.Password.Text))
            {
                this.Password.TextColor = Color.Green;
            }
            else
            {
                this.Password.TextColor = Color.Red;
            }
        }
        private void ConfirmPassword_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Same rule as the password box, applied on its own, so both boxes can be green while
            // holding different text.
            Regex r1 = new Regex(@".{6,}");
            Regex r2 = new Regex("[a-z]+");
            if (r1.IsMatch(this.ConfirmPassword.Text) && r2.IsMatch(this.ConfirmPassword.Text))
            {
                this.ConfirmPassword.TextColor = Color.Green;
            }
            else
            {
                this.ConfirmPassword.TextColor = Color.Red;
            }
        }

        private void BackIcon_Tapped(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        private async void Register_Tapped(object sender, EventArgs e)
        {
            try
            {
                // The path keeps its earlier value, initially empty, when no photo is held.
                if (file != null)
                {
                    path = file.Path;
                }

                CachedImageRenderer.Init(true);

                DateTime dt1 = DOBPicker.Date;
                DateTime dt2 = DateTime.Today;
                // Year difference, minus one if this year's birthday is still ahead: for someone
                // born in June with today in March and a year gap of 24, the date 24 years back
                // falls in March of the birth year, the birth date is later, so Age becomes 23.
                Age = dt2.Year - dt1.Year;
                if (dt1 > dt2.AddYears(-Age)) Age--;

                Regex r1 = new Regex(@".{6,}");

                // All four conditions must hold to go further; null in both password boxes counts
                // as equal here but fails the non-empty checks.
                if (!string.IsNullOrEmpty(this.Name.Text) && !string.IsNullOrEmpty(this.Password.Text) && !string.IsNullOrEmpty(this.ConfirmPassword.Text) && this.ConfirmPassword.Text == this.Password.Text)
                {
                    if (Age > 18 || Age == 18)
                    {
                        if (r1.IsMatch(this.Password.Text) && r1.IsMatch(this.ConfirmPassword.Text))
                        {
                            try
                            {
                                Models.Register.RegisterModel regitem = new Models.Register.RegisterModel();
                                regitem.LoginName = this.Name.Text;
                                regitem.password = this.Password.Text;
                                regitem.date_of_birth = DOBPicker.Date.ToString("yyyy-MM-dd");
                                regitem.otpcode = otpitem.OTP;
                                // The handler ends here once the model is filled, so the warning
                                // chain below only runs when some check failed.
                                return;
                            }
                            catch (Exception)
                            {
                                return;
                            }
                        }

                    }
                }

                // Warnings are picked in order: mismatch first, then length, then age, with the
                // catch-all last, which also covers an empty name. A null password is read as an
                // empty string for the length test, so two empty boxes report the length warning.
                if (this.ConfirmPassword.Text != this.Password.Text)
                {
                    await PopupNavigation.Instance.PushAsync(new Main.MessagePopup.MessagePopup("Confirm Password and Password are not match.", "Warning"));
                }
                else if (!r1.IsMatch(this.Password.Text ?? "") || !r1.IsMatch(this.ConfirmPassword.Text ?? ""))
                {
                    await PopupNavigation.Instance.PushAsync(new Main.MessagePopup.MessagePopup("Your password must contain at least 6 characters!", "Warning!"));
                }
                else if (Age < 18)
                {
                    await PopupNavigation.Instance.PushAsync(new Main.MessagePopup.MessagePopup("You must be 18 Years old to register.Please select your Birthday again!", "Warning"));
                }
                else
                {
                    await PopupNavigation.Instance.PushAsync(new Main.MessagePopup.MessagePopup("Please fill in all required fields", "Warning"));
                }

            }
            catch (Exception)
            {
            }
        }


        private async void Camera_Tapped(object sender, EventArgs e)
        {
            // The result is the tapped button's text; cancelling or dismissing matches no case and
            // does nothing.
            string action = await DisplayActionSheet("Add Photo", "Cancel", null, "Pick a Photo from Gallery", "Take a Picture");
            switch (action)
            {
                case "Take a Picture":
                    // Neither helper is awaited; each queues its own work on the main thread and
                    // returns.
                    TakePicture();
                    break;
                case "Pick a Photo from Gallery":
                    PickPicture();
                    break;
            }
        }
        private void TakePicture()
        {
            try
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    try
                    {
                        await CrossMedia.Current.Initialize();

                        // Requires both a camera and photo-capture support; otherwise an alert is
                        // shown and nothing else changes.
                        if (!CrossMedia.Current.IsCameraAvailable || !CrossMedia.Current.IsTakePhotoSupported)
                        {
                            await DisplayAlert("No Camera", ":( No camera available.", "OK");
                            return;
                        }

                        // The placeholder is hidden and the image view shown before capture, so a
                        // cancelled capture leaves the image view visible with its earlier source.
                        photoFrame.IsVisible = false;
                        profile.IsVisible = true;
                        // The result replaces the shared field even when null, so cancelling
                        // discards a photo chosen earlier.
                        file = await CrossMedia.Current.TakePhotoAsync(new StoreCameraMediaOptions
                        {
                            DefaultCamera = CameraDevice.Front,
                            PhotoSize = PhotoSize.Small,
                            Directory = "Members",
                            Name = "profile.jpg"
                        });


                        if (file == null)
                        {
                            return;
                        }
                        // The callback reads the field, not a local copy, each time the image
                        // loads its stream.
                        profile.Source = ImageSource.FromStream(() =>
                        {
                            return file.GetStream();
                        });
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

        private void PickPicture()
        {
            try
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    try
                    {
                        await CrossMedia.Current.Initialize();
                        if (!CrossMedia.Current.IsPickPhotoSupported)
                        {
                            await DisplayAlert("Not supported", "Your device does not currently support this functionality", "OK");
                            return;
                        }
                        else
                        {
                            photoFrame.IsVisible = false;
                            profile.IsVisible = true;
                            // Unlike the camera path, a cancelled or failed pick shows an alert;
                            // as with capture, the field is overwritten with null.
                            file = await CrossMedia.Current.PickPhotoAsync(new PickMediaOptions
                            {
                                PhotoSize = PhotoSize.Small
                            });
                            if (file == null)
                            {
                                await DisplayAlert("Error", "Could not get the photo", "Please Try Again", "OK");
                            }
                            else
                            {
                                profile.Source = ImageSource.FromStream(() =>
                                {
                                    return file.GetStream();
                                });
                            }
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


    }
}
