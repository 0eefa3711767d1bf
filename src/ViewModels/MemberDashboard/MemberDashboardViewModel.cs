/*
 * Loads the logged-in member's card details and point-expiry notice for the dashboard.
 * ExecuteLoadItemsCommand posts the member ID and app version to the member service and copies the
 * returned records into dataList. It fills the bound card properties from the first record, then
 * requests the profile photo in a second call. When no records come back, it replaces the whole
 * app's MainPage with the welcome page. ExecuteLoadPointExpiryCommand makes its own request and
 * only drives the expiry message and its visibility; it has no IsBusy guard, so it can run
 * alongside the item load.
 */
using DranoLia.Models.MemberDashboard;
using DranoLia.Services.MemberDashboard;
using DranoLia.Services.Settings;
using DranoLia.Views.Welcome;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace DranoLia.ViewModels.MemberDashboard
{
    class MemberDashboardViewModel : BaseViewModel
    {
        private IMemberService memberService;
        private ISettingService settingService;

        public MemberItem memberItem { get; set; }
        public ProfileItem profileItem { get; set; }


        /// <summary>
        /// Holds every record from the last load, but only index 0 feeds the bound properties.
        /// </summary>
        public ObservableCollection<Member> dataList { get; set; }
        public Command LoadItemsCommand { get; set; }

        public Command LoadPointExpiryCommand { get; set; }

        private string memberName = string.Empty;
        public string MemberName
        {
            get => memberName;
            set => SetProperty(ref memberName, value);
        }

        private string memberCardNo = string.Empty;
        public string MemberCardNo
        {
            get => memberCardNo;
            set => SetProperty(ref memberCardNo, value);
        }

        private string memberIssueDate = string.Empty;
        public string MemberIssueDate
        {
            get => memberIssueDate;
            set => SetProperty(ref memberIssueDate, value);
        }

        private string totalRewardStars = string.Empty;
        public string TotalRewardStars
        {
            get => totalRewardStars;
            set => SetProperty(ref totalRewardStars, value);
        }

        private DateTime memberExpiryDate = DateTime.Now;
        public DateTime MemberExpiryDate
        {
            get => memberExpiryDate;
            set => SetProperty(ref memberExpiryDate, value);
        }

        private string issueDate = string.Empty;
        public string IssueDate
        {
            get => issueDate;
            set => SetProperty(ref issueDate, value);
        }

        /// <summary>
        /// Both visibility flags start true, so bound content is shown before any load replaces the
        /// values.
        /// </summary>
        bool validvisibility = true;
        public bool ValidVisibility
        {
            get => validvisibility;
            set => SetProperty(ref validvisibility, value);
        }
        private string expiryDate = string.Empty;
        public string ExpiryDate
        {
            get => expiryDate;
            set => SetProperty(ref expiryDate, value);
        }

        private string pointexpirymsg = string.Empty;
        public string PointExpiryMsg
        {
            get => pointexpirymsg;
            set => SetProperty(ref pointexpirymsg, value);
        }

        bool expirymsgvisibility = true;
        public bool ExpiryMsgVisibility
        {
            get => expirymsgvisibility;
            set => SetProperty(ref expirymsgvisibility, value);
        }

        /// <summary>
        /// A string converts implicitly to a file-based ImageSource, so the image named member
        /// shows until a profile photo loads.
        /// </summary>
        private ImageSource memberProfile = "member";
        public ImageSource MemberProfile
        {
            get => memberProfile;
            set => SetProperty(ref memberProfile, value);
        }


        public MemberDashboardViewModel()
        {
            settingService = DependencyService.Get<ISettingService>();
            memberService = DependencyService.Get<IMemberService>();
            memberItem = new MemberItem();
            dataList = new ObservableCollection<Member>();

            LoadItemsCommand = new Command(async () => await ExecuteLoadItemsCommand());
            LoadPointExpiryCommand = new Command(async () => await ExecuteLoadPointExpiryCommand());
        }
        async Task ExecuteLoadItemsCommand()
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
                    var version = VersionTracking.CurrentVersion;
                    // Cleared before the request, so a failed or empty load leaves the list empty
                    // rather than stale.
                    dataList.Clear();

                    JObject jsonValuesObj = new JObject
                    {
                        { "MemberID", settingService.LoginUserID },
                        { "app_version", version },
                    };

                    memberItem = await memberService.PostTaskObjAsync(jsonValuesObj);

                    // The null check short-circuits before Data is read. A null or empty result
                    // falls through to the welcome-page branch.
                    if (memberItem != null && memberItem.Data.Length > 0)
                    {

                        foreach (var item in memberItem.Data)
                        {

                            dataList.Add(item);
                        }

                        MemberCardNo = dataList[0].MemberCardNo;
                        MemberName = dataList[0].MemberName;
                        // The yyyy MMMM format gives the four-digit year and full month name. The
                        // MM/yy strings below give a two-digit month and a two-digit year.
                        MemberIssueDate = "Member Since " + dataList[0].MemberIssueDate.ToString("yyyy MMMM");
                        IssueDate = dataList[0].MemberIssueDate.ToString("MM/yy");
                        ExpiryDate = dataList[0].ExpiryDate.ToString("MM/yy");
                        ValidVisibility = dataList[0].ValidVisibility;
                        TotalRewardStars = dataList[0].TotalRewardStars.ToString();
						JObject jsonValue = new JObject
						{
							{ "photo", dataList[0].Photo }
						};
						// Second round trip: the photo value from the first record is posted back
						// to fetch the image itself.
						profileItem = await memberService.GetProfileImage(jsonValue);
						// A null Messages leaves MemberProfile at its current value, which is the
						// default member image unless an earlier load set one.
						if (profileItem.Messages != null)
						{
							MemberProfile = profileItem.ProfileImage;
						}
					}
					else
                    {                     
                        await Task.Delay(1000);
                        // Replaces the application root rather than pushing a page, so the
                        // dashboard leaves the navigation stack and Back cannot return to it.
                        Application.Current.MainPage = new NavigationPage(new WelcomePage());
                    }
                }
                catch (Exception)
                {

                }
                finally { IsBusy = false; }

            });

            // Released again because the inner finally only runs when the callback does. Otherwise
            // a skipped callback would leave IsBusy stuck at true.
            IsBusy = false;

        }

        async Task ExecuteLoadPointExpiryCommand()
        {            
            await App.ExecuteIfConnected(async () =>
            {
                try
                {
                    JObject jsonValuesObj = new JObject
                    {
                        { "MemberID", settingService.LoginUserID },

                    };

                    var expiryItem = await memberService.GetPointExpiryAsync(jsonValuesObj);

                    // A null or empty remark clears the text and hides the message, so a notice
                    // shown earlier disappears on refresh.
                    if (!string.IsNullOrEmpty(expiryItem.remark))
                    {
                        PointExpiryMsg = expiryItem.remark;
                        ExpiryMsgVisibility = true;
                    }
                    else
                    {
                        PointExpiryMsg = "";
                        ExpiryMsgVisibility = false;
                    }


                }
                catch (Exception)
                {
                   
                }

            });

           

        }
    }

}
