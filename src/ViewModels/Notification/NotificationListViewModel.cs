/*
 * Drives the notification screens: the notification list for the logged-in member, the detail of
 * one notification, and the unread badge count. Each load posts a JObject holding the member ID
 * from the setting service plus either the date stamp or NotiID. It then maps the response onto
 * observable collections and bound properties. IsVisible and ListVisible are switched as a pair,
 * so either the MSG text or the list is shown. All three loaders share the inherited IsBusy flag,
 * so only one runs at a time and a call made during another returns at once.
 */
using DranoLia.Models.Notification;
using DranoLia.Services.Notification;
using DranoLia.Services.Settings;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace DranoLia.ViewModels.Notification
{
    class NotificationListViewModel : BaseViewModel
    {
        string title = string.Empty;
        string content = string.Empty;
        string date = string.Empty;
        string msg = string.Empty;
        bool isvisible;
        bool isvisiblenoticount;
        bool listvisible;
        int notiID;
        int notiCount;
        /// <summary>
        /// Computed once, when the view model is built, as a year-month-day string. Every list and
        /// count request sends this same value, so a long-lived instance keeps sending the date it
        /// was created on.
        /// </summary>
        public string Datetime = DateTime.Now.ToString("yyyy-MM-dd");
        INotificationService notificationService;
        ISettingService settingService;

        public ObservableCollection<Noti> NotificationList { get; set; }
        public ObservableCollection<Detail> DetailList { get; set; }
        /// <summary>
        /// Holds at most the image of the first detail entry and is cleared at the start of each
        /// detail load.
        /// </summary>
        public ObservableCollection<ImageSource> Image { get; set; }
        public Command LoadItemsCommand { get; set; }
        public Command LoadDetailCommand { get; set; }
        public Command LoadNotiCountCommand { get; set; }

        public int NotiCount
        {
            get => notiCount;
            set => SetProperty(ref notiCount, value);
        }

        public bool IsVisibleNotiCount
        {
            get => isvisiblenoticount;
            set => SetProperty(ref isvisiblenoticount, value);
        }


        public bool IsVisible
        {
            get => isvisible;
            set => SetProperty(ref isvisible, value);
        }

        public bool ListVisible
        {
            get => listvisible;
            set => SetProperty(ref listvisible, value);
        }


        /// <summary>
        /// Must be set before ExecuteLoadDetailCommand runs, because that method sends it as the
        /// notification to fetch.
        /// </summary>
        public int NotiID
        {
            get => notiID;
            set => SetProperty(ref notiID, value);
        }

        public string Title
        {
            get => title;
            set => SetProperty(ref title, value);
        }

        public string Content
        {
            get => content;
            set => SetProperty(ref content, value);
        }

        public string Date
        {
            get => date;
            set => SetProperty(ref date, value);
        }

        public string MSG
        {
            get => msg;
            set => SetProperty(ref msg, value);
        }


        public NotificationListViewModel()
        {
            settingService = DependencyService.Get<ISettingService>();
            notificationService = DependencyService.Get<INotificationService>();
            NotificationList = new ObservableCollection<Noti>();
            DetailList = new ObservableCollection<Detail>();
            Image = new ObservableCollection<ImageSource>();
            LoadItemsCommand = new Command(async () => await ExecuteLoadItemsCommand());
            LoadDetailCommand = new Command(async () => await ExecuteLoadDetailCommand());
            LoadNotiCountCommand = new Command(async () => await ExecuteLoadNotiCountCommand());

            // The starting state shows the empty message and hides both the list and the badge
            // until a load changes them.
            IsVisible = true;
            ListVisible = false;
            IsVisibleNotiCount = false;
            MSG = "No New Notifications";
        }

        public async Task ExecuteLoadItemsCommand()
        {
            if (IsBusy)
                return;

            IsBusy = true;

            await App.ExecuteIfConnected(async () =>
             {
                 try
                 {
                     // Cleared before the request, so a thrown exception leaves an empty list
                     // while the visibility flags keep their previous values.
                     NotificationList.Clear();
                     JObject jObject = new JObject();
                     jObject.Add("MemberID", settingService.LoginUserID);
                     jObject.Add("Date", Datetime);
                     NotificationItem obj = await notificationService.PostTaskObjAsync(jObject);

                     // There are three outcomes here. A response with Data shows the list; a
                     // response without Data shows the empty message; no response at all shows the
                     // error message.
                     if (obj != null)
                     {
                         if (obj.Data != null)
                         {
                             foreach (var item in obj.Data)
                             {
                                 NotificationList.Add(item);
                             }


                             IsVisible = false;
                             ListVisible = true;
                         }
                         else
                         {
                             IsVisible = true;
                             ListVisible = false;
                             MSG = "No New Notifications";
                         }
                     }
                     else
                     {
                         IsVisible = true;
                         ListVisible = false;
                         MSG = "Something went wrong!";
                     }


                 }
                 catch (Exception ex)
                 {
                     Debug.WriteLine(ex);
                 }
                 finally
                 {
                     IsBusy = false;
                 }
             });
            IsBusy = false;
        }

        public async Task ExecuteLoadDetailCommand()
        {
            if (IsBusy)
                return;

            IsBusy = true;

            await App.ExecuteIfConnected(async () =>
             {
                 try
                 {
                     DetailList.Clear();
                     Image.Clear();
                     JObject jObject = new JObject();
                     jObject.Add("MemberID", settingService.LoginUserID);
                     jObject.Add("NotiID", NotiID);


                     NotiDetailItem obj = await notificationService.GetNotiDetailAsync(jObject);

                     if (obj != null)
                     {
                         // If Data is empty, nothing is added and the DetailList[0] read below
                         // throws. The catch then logs it without updating Title, Content, Date or
                         // Image.
                         foreach (var item in obj.Data)
                         {
                             DetailList.Add(item);
                         }

                         // Only the first entry feeds the single-item bound properties; any
                         // further entries stay only in DetailList.
                         Title = DetailList[0].Title;
                         Content = DetailList[0].Content;
                         Date = DetailList[0].Date;
                         Image.Add(DetailList[0].ImageSrc);
                     }
                 }
                 catch (Exception ex)
                 {
                     Debug.WriteLine(ex);
                 }
                 finally
                 {
                     IsBusy = false;
                 }
             });
            IsBusy = false;
        }

        public async Task ExecuteLoadNotiCountCommand()
        {
            if (IsBusy)
                return;

            IsBusy = true;

            await App.ExecuteIfConnected(async () =>
            {
                try
                {
                    JObject jObject = new JObject();
                    jObject.Add("MemberID", settingService.LoginUserID);
                    jObject.Add("Date", Datetime);
                    NotificationItem obj = await notificationService.GetNotiCountAsync(jObject);

                    if (obj != null)
                    {
                        // A zero count hides the badge instead of showing 0. A null response
                        // changes neither NotiCount nor the badge.
                        if (obj.MemberCount != 0)
                        {
                            NotiCount = obj.MemberCount;
                            IsVisibleNotiCount = true;

                        }
                        else
                        {
                            NotiCount = 0;
                            IsVisibleNotiCount = false;
                        }
                    }


                }
                catch (Exception ex)
                {
                    Debug.WriteLine(ex);
                }
                finally
                {
                    IsBusy = false;
                }
            });
            IsBusy = false;
        }
    }
}
