/*
 * Shows the opportunity gift list from an OpportunityViewModel, loading items on the main thread
 * at construction and on each "OnRefresh" message from App, and unsubscribing once detached from
 * its parent. Choosing a gift opens a confirm popup given the gift and the first list entry's
 * YouHaveStars.
 */
using System;
using DranoLia.Models.OpportunityList;
using DranoLia.ViewModels.OpportunityList;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Linq;
using Rg.Plugins.Popup.Services;
using DranoLia.Views.OpportunityList.Confirm;

namespace DranoLia.Views.Rewards
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RewardsPage : ContentView
    {
        private OpportunityViewModel opportunityViewModel;
        /// <summary>
        /// Guards against a second selection starting another popup while the first push is still
        /// awaited.
        /// </summary>
        bool DisableMultiClick = false;
        public RewardsPage()
        {
            InitializeComponent();

            BindingContext = opportunityViewModel = new OpportunityViewModel();
            Device.BeginInvokeOnMainThread(() =>
            {
                opportunityViewModel.LoadItemsCommand.Execute(null);

            });

            MessagingCenter.Subscribe(this, "OnRefresh", (App sender) =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    opportunityViewModel.LoadItemsCommand.Execute(null);

                });
            });

        }

        protected override void OnParentSet()
        {
            base.OnParentSet();

            if (Parent == null)
                MessagingCenter.Unsubscribe<App>(this, "OnRefresh");
        }

        private async void OnCollectionViewSelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            if (DisableMultiClick)
                return;

            DisableMultiClick = true;

            var data = e.CurrentSelection.FirstOrDefault() as Opportunitygift;

            if (data == null)
                return;

            await PopupNavigation.Instance.PushAsync(new ConfirmPopup(data, opportunityViewModel.dataList[0].YouHaveStars));
            // Clearing the selection lets the same gift be chosen again; the flag is reset after
            // it, so the change this raises is ignored.
            oppoList.SelectedItem = null;
            DisableMultiClick = false;
        }
    }
}
