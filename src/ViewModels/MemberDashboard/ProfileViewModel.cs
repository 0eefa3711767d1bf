/*
 * Loads and edits the logged-in member's profile. ExecuteLoadItemsCommand posts the member ID and
 * app version to the profile service, copies the returned records into infoList and fills the
 * bound properties from the first one. It masks most of the NRC and the birth year, then fetches
 * the photo through the member service. ExecuteUpdateItemsCommand sends the fields held in
 * updateInfoItem, not the bound properties, and reports the outcome in a popup. Both commands
 * share the IsBusy guard, and both broadcast OnProfileRefresh through MessagingCenter to any
 * subscribers.
 */
using DranoLia.Models.MemberDashboard;
using DranoLia.Models.MemberDashboard.Profile;
using DranoLia.Services.MemberDashboard;
using DranoLia.Services.MemberDashboard.Profile;
using DranoLia.Services.Settings;
using DranoLia.Views.Main.MessagePopup;
using Newtonsoft.Json.Linq;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace DranoLia.ViewModels.MemberDashboard
{
    class ProfileViewModel : BaseViewModel
    {
        private IMemberService memberService;
        private IProfileService profileService;
        private ISettingService settingService;    



        public ProfileItem profileItem { get; set; }
        public ProfileInfoItem profileInfoItem { get; set; }
        /// <summary>
        /// Source of every value the update sends. The load never writes to it, so edits must be
        /// placed here before UpdateItemsCommand runs.
        /// </summary>
        public Info updateInfoItem { get; set; }


        public ObservableCollection<Info> infoList { get; set; }
        public Command LoadItemsCommand { get; set; }
        public Command UpdateItemsCommand { get; set; }

        /// <summary>
        /// Holds the status code of the last update response, which is compared with
        /// Enumerations.Status.Success to choose between the success and warning popups.
        /// </summary>
        private int status = 0;
        public int Status
        {
            get => status;
            set => SetProperty(ref status, value);
        }


        private string  name = string.Empty;
        public string Name
        {
            get => name;
            set => SetProperty(ref name, value);
        }

        private string address = string.Empty;
        public string Address
        {
            get => address;
            set => SetProperty(ref address, value);
        }

        private string nrc = string.Empty;
        public string NRC
        {
            get => nrc;
            set => SetProperty(ref nrc, value);
        }

        private string dob = string.Empty;
        public string DOB
        {
            get => dob;
            set => SetProperty(ref dob, value);
        }

        private int stateid = 0;
        public int StateID
        {
            get => stateid;
            set => SetProperty(ref stateid, value);
        }

        private int townshipid = 0;
        public int TownshipID
        {
            get => townshipid;
            set => SetProperty(ref townshipid,value);
        }

        private ImageSource memberProfile = "member";
        public ImageSource MemberProfile
        {
            get => memberProfile;
            set => SetProperty(ref memberProfile, value);
        }

        public ProfileViewModel()
        {
            settingService = DependencyService.Get<ISettingService>();
            memberService = DependencyService.Get<IMemberService>();
            profileService = DependencyService.Get<IProfileService>();
            profileInfoItem = new ProfileInfoItem();
            updateInfoItem = new Info();
            infoList = new ObservableCollection<Info>();

            LoadItemsCommand = new Command(async () => await ExecuteLoadItemsCommand());
            UpdateItemsCommand = new Command(async () => await ExecuteUpdateItemsCommand());
        }
        public async Task ExecuteLoadItemsCommand()
        {
            if (IsBusy)
            {
                return;
            }

            IsBusy = true;

            await App.ExecuteIfConnected(async () =>
            {
                try
                {

                    // Emptied first, so a failed request leaves no stale entries behind.
                    infoList.Clear();
                    var version = VersionTracking.CurrentVersion;

                    JObject jsonValuesObj = new JObject
                    {
                        { "MemberID", settingService.LoginUserID },
                        { "app_version", version},

                    };

                    profileInfoItem = await profileService.PostTaskObjAsync(jsonValuesObj);
                    // Only null is checked here. An empty Data array makes infoList[0] throw, the
                    // catch ends the load, and OnProfileRefresh is not sent.
                    if (profileInfoItem != null)
                    {
                        foreach (var item in profileInfoItem.Data)
                        {

                            infoList.Add(item);
                        }

                        Name = infoList[0].Name;
                        Address = infoList[0].Address;
                        StateID = infoList[0].DivisionId;
                        TownshipID = infoList[0].TownshipId;
						// Finds the first slash followed by two word characters. It keeps the
						// slash and replaces those two characters and the rest of the line with a
						// fixed run of asterisks, so 12/ABC(N)123456 becomes 12/ followed by the
						// asterisks. A value with no such slash is left unchanged, and a null Nrc
						// throws and ends the load.
						NRC = Regex.Replace(infoList[0].Nrc, @"(/)\w{2}[^\n]*", @"$1" + "*************");
                        System.Console.WriteLine(NRC);
                        // Shows the day and full month name, with four asterisks in place of the
                        // year.
                        DOB = infoList[0].DateOfBrith.ToString("dd MMMM")+"****";

						JObject jsonValue = new JObject
                        {
                            { "photo", infoList[0].Photo }
                        };
                        // Second request: the first record's photo value is posted to the member
                        // service to fetch the image. A null Messages keeps the current image.
                        profileItem = await memberService.GetProfileImage(jsonValue);
                        if (profileItem.Messages != null)
                        {
                            MemberProfile = profileItem.ProfileImage;
                        }

                    }



					// Sent with the App instance as sender after any load that reaches this line,
					// including one that returned null. Subscribers must therefore listen with App
					// as the sender type.
					MessagingCenter.Send((App)Application.Current, "OnProfileRefresh");


				}
				catch (Exception)
                {

                }
                finally
                {
                    IsBusy = false;
                }

            });
            IsBusy = false;
        }

        public async Task ExecuteUpdateItemsCommand()
        {
            if (IsBusy)
            {
                return;
            }

            IsBusy = true;

            await App.ExecuteIfConnected(async () =>
            {
                try
                {

                    // Key names differ from the load request (userid, LoginName, lower-case ids).
                    // The values come from updateInfoItem rather than Name, Address, StateID or
                    // TownshipID.
                    JObject jsonValuesObj = new JObject
                    {
                        { "userid", settingService.LoginUserID },
                        { "LoginName", updateInfoItem.Name},
                        { "address", updateInfoItem.Address },
                        { "divisionid", updateInfoItem.DivisionId  },
                        { "townshipid", updateInfoItem.TownshipId },


                    };

                    ProfileInfoItem updateStatus = await profileService.UpdateTaskObjAsync(jsonValuesObj);
                    // A null response shows no popup and leaves Status unchanged.
                    if (updateStatus != null)
                    {
                        Status = updateStatus.Status;
                        if (Status == (int)Enumerations.Status.Success)
                        {
                            // Only a successful update broadcasts OnProfileRefresh. Otherwise a
                            // warning popup shows the server's Messages text instead.
                            MessagingCenter.Send((App)Application.Current, "OnProfileRefresh");
                            await PopupNavigation.Instance.PushAsync(new MessagePopup("Updated Your Profile", "Success"), true);
                        }
                        else
                        {
                            await PopupNavigation.Instance.PushAsync(new MessagePopup(updateStatus.Messages, "Warning"), true);
                        }
                    }
                    
                    

                }
                catch (Exception)
                {

                }
                finally
                {
                    IsBusy = false;
                }

            });
            // Released again because the inner finally only runs when the callback does.
            IsBusy = false;

        }



    }



}
