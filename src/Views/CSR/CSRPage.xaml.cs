/*
 * Lists CSR entries: the page owns its view model as binding context, reloads items on each
 * appearance and on pull-to-refresh, and opens a detail page for a tapped entry.
 */
using Rg.Plugins.Popup.Services;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DranoLia.Views.CSR
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CSRPage : ContentPage
    {
        private Command RefreshCommand { get; set; }

        DranoLia.ViewModels.CSR.CSRViewModel cSRViewModel;

        public CSRPage()
        {
            InitializeComponent();

            BindingContext = cSRViewModel = new ViewModels.CSR.CSRViewModel();

            RefreshCommand = new Command(async () => await ExecuteRefreshCommand());
            csrListView.RefreshCommand = RefreshCommand;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            Device.BeginInvokeOnMainThread(() =>
            {
                // Runs on every appearance, including the return from the detail page, so the list
                // is fetched again each time; the command is fired without being awaited.
                this.cSRViewModel.LoadItemsCommand.Execute(null);
                csrListView.IsPullToRefreshEnabled = true;
            });
        }

        async Task ExecuteRefreshCommand()
        {
            // Pull is disabled while loading so a second pull cannot start an overlapping reload;
            // the spinner is cleared before the load rather than after it.
            csrListView.IsPullToRefreshEnabled = false;
            this.csrListView.IsRefreshing = false;
            await cSRViewModel.ExecuteLoadItemsCommand();
            csrListView.IsPullToRefreshEnabled = true;
        }

       
        private void BackIcon_Tapped(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        private async void ListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var item = e.SelectedItem as DranoLia.Models.CSR.Csrlist;

            if (item == null)
                return;

            await Navigation.PushAsync(new CSRDetail.CSRDetailPage(item));
            // Clearing the selection lets the same entry be tapped again; the null selection event
            // this raises is what the null check above ignores.
            csrListView.SelectedItem = null;

        }
    }
}
