/*
 * Hosts a rewards/history tab switcher and a link to pending items. Appearing, or tapping a tab,
 * colours the two tab buttons and replaces the single child of contentStack with a new RewardsPage
 * or RedeemPage. The star label first shows the stored "Stars" setting. Once the opportunity view
 * model has loaded, YouHaveStars of the first opportunity overwrites it, and then the pending view
 * model, which is the page's binding context, reloads. The constructor builds both view models
 * inside a deferred main-thread callback and subscribes to the app's "OnRefresh" message, which
 * repeats the same load sequence.
 */
using DranoLia.ViewModels.OpportunityList;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DranoLia.Views.OpportunityList
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OpportunityPage : ContentPage
    {
        /// <summary>
        /// Bound as the page's BindingContext; it is reloaded after every opportunity load, both on
        /// appearing and on "OnRefresh".
        /// </summary>
        DranoLia.ViewModels.OpportunityList.Pending.PendingViewModel pendingViewModel;

        private OpportunityViewModel opportunityViewModel;

        /// <summary>
        /// Set while a pending-page push is in flight, so that quick repeated taps push only one
        /// PendingPage.
        /// </summary>
        private bool DisableMultiClick;

        public OpportunityPage()
        {
            InitializeComponent();

            // Deferred to the main thread, so the view models and the OnRefresh subscription exist
            // only after this callback runs, which may be after the first OnAppearing.
            Device.BeginInvokeOnMainThread(async () =>
            {
                await App.ExecuteIfConnected(async () =>
                {
                    //Load Opportunity
                    this.opportunityViewModel = new OpportunityViewModel();

                    this.BindingContext = this.pendingViewModel = new DranoLia.ViewModels.OpportunityList.Pending.PendingViewModel();

                    Xamarin.Forms.MessagingCenter.Subscribe<App>((App)Xamarin.Forms.Application.Current, "OnRefresh",
                    async (sender) =>
                    {
                        await opportunityViewModel.ExecuteLoadItemsCommand();
                        // An empty list leaves the label at whatever it last showed, such as the
                        // stored "Stars" setting.
                        if (opportunityViewModel.dataList.Count > 0)
                            starLabel.Text = opportunityViewModel.dataList[0].YouHaveStars.ToString();
                        //Load Pending
                        pendingViewModel.LoadItemsCommand.Execute(null);
                    });
                });
            });
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();



            // The tab is chosen from the Shell item's title: "Opportunity List" shows rewards, and
            // any other title shows history.
            if (Shell.Current.CurrentItem.Title == "Opportunity List")
            {
                GetRewards();
            }
            else
            {
                GetHistory();
            }
            try
            {
                // Shown at once so the label has a value before the load below finishes.
                starLabel.Text = Utils.GlobalFunction.ReadAppSetting("Stars");

                Device.BeginInvokeOnMainThread(async () =>
                {
                    await App.ExecuteIfConnected(async () =>
                    {
                        //Load Opportunity

                        if (opportunityViewModel != null)
                        {
                            // opportunityViewModel is still null if the constructor's deferred
                            // callback has not run yet, and in that case the load is skipped on
                            // this appearance.
                            await opportunityViewModel.ExecuteLoadItemsCommand();
                            if (opportunityViewModel.dataList.Count > 0)
                                starLabel.Text = opportunityViewModel.dataList[0].YouHaveStars.ToString();
                            //Load Pending
                            pendingViewModel.LoadItemsCommand.Execute(null);
                        }
                    });
                });
            }
            catch
            {

            }

            
            
        }

        private void DrawerOpen_Clicked(object sender, EventArgs e)
        {
            if (!Shell.Current.FlyoutIsPresented)
                Shell.Current.FlyoutIsPresented = true;
        }

        private void Rewards_Clicked(object sender, EventArgs e)
        {
            //Change Color
            GetRewards();
        }

        /// <summary>
        /// Highlights the rewards tab and mutes the history tab. Clearing first keeps contentStack
        /// to one child, and a new RewardsPage is created on every call, including every
        /// appearance.
        /// </summary>
        private void GetRewards()
        {
            this.RewBtn.BackgroundColor = Color.FromHex("#cd5052");
            this.RewBtn.BorderColor = Color.Transparent;
            this.HisBtn.BackgroundColor = Color.Transparent;
            this.HisBtn.BorderColor = Color.Transparent;
            this.rewardsBtn.TextColor = Color.FromHex("#f4f3f3");
            this.historyBtn.TextColor = Color.FromHex("#d5d1d1");
            this.contentStack.Children.Clear();
            this.contentStack.Children.Add(new Views.Rewards.RewardsPage());
        }

        private void History_Clicked(object sender, EventArgs e)
        {
            //Change Color
            GetHistory();
        }

        /// <summary>
        /// Mirror of GetRewards. Each call builds a new RedeemPage, whose constructor starts its
        /// own history load.
        /// </summary>
        private void GetHistory()
        {
            this.RewBtn.BackgroundColor = Color.Transparent;
            this.RewBtn.BorderColor = Color.Transparent;
            this.HisBtn.BackgroundColor = Color.FromHex("#cd5052");
            this.HisBtn.BorderColor = Color.Transparent;
            this.historyBtn.TextColor = Color.FromHex("#f4f3f3");
            this.rewardsBtn.TextColor = Color.FromHex("#d5d1d1");
            this.contentStack.Children.Clear();
            this.contentStack.Children.Add(new RedeemHistory.RedeemPage());
        }

        private async void Pending_Tapped(object sender, EventArgs e)
        {
            if (this.DisableMultiClick) return;
            this.DisableMultiClick = true;

            await Navigation.PushAsync(new Pending.PendingPage());

            this.DisableMultiClick = false;
        }
    }
}
