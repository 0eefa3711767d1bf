/*
 * Shows a news list that loads when the page appears and reloads on pull-to-refresh, and opens a
 * detail page for a tapped item. The page and the list share one NewsViewModel as the binding
 * context. The refresh path and the OnAppearing path both load data, but only the refresh path
 * awaits the load before turning pull-to-refresh back on.
 */
using DranoLia.ViewModels.News;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DranoLia.Views.News
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewsPage : ContentPage
    {
       
        NewsViewModel newsViewModel;
        Command RefreshCommand { get; set; }
        public NewsPage()
        {
            InitializeComponent();
            BindingContext = newsViewModel = new NewsViewModel();

            // The lambda only forwards to ExecuteRefreshCommand, so that the list view gets a
            // Command while the refresh steps stay in an awaitable method.
            RefreshCommand = new Command(async () =>
            {
                await ExecuteRefreshCommand();
            });
            newsListView.RefreshCommand = RefreshCommand;


        }

        protected override void OnAppearing()
        {
            base.OnAppearing();


            Device.BeginInvokeOnMainThread(() =>
            {
                newsViewModel.LoadItemsCommand.Execute(null);
                newsListView.IsPullToRefreshEnabled = true;
            });
        }
        /// <summary>
        /// Turns pull-to-refresh off and hides the spinner before the load, so the user cannot
        /// start a second pull while this one is running. It turns pull-to-refresh back on only
        /// after the awaited load finishes.
        /// </summary>
        async Task ExecuteRefreshCommand()
        {
            newsListView.IsPullToRefreshEnabled = false;
            newsListView.IsRefreshing = false;
            await newsViewModel.ExecuteLoadItemsCommand();

            newsListView.IsPullToRefreshEnabled = true;
        }
       
        private void BackIcon_Tapped(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        private async void ListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {

            var item = e.SelectedItem as DranoLia.Models.News.Newslist;
            // Clearing SelectedItem below raises this event again with null, and this check ends
            // that second call.
            if (item == null)
                return;

            await Navigation.PushAsync(new NewsDetails.NewsDetailPage(item));

            // Clearing the selection lets the same row be tapped again after returning from the
            // detail page.
            newsListView.SelectedItem = null;
        }
    }
}
