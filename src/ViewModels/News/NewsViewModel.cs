/*
 * Fetches the news list from the news service and refills newsList, the collection the views bind
 * to. LoadItemsCommand wraps ExecuteLoadItemsCommand, which does nothing while the inherited
 * IsBusy flag is set.
 */
using DranoLia.Models.News;
using DranoLia.Services.News;
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace DranoLia.ViewModels.News
{
    public class NewsViewModel : BaseViewModel
    {
        private INewsService NewsService;
        public ObservableCollection<Newslist> newsList { get; set; }
        public Command LoadItemsCommand { get; set; }

        public NewsViewModel()
        {
            NewsService = DependencyService.Get<INewsService>();
            newsList = new ObservableCollection<Newslist>();
            LoadItemsCommand = new Command(async () => await ExecuteLoadItemsCommand());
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
                     // Clearing happens inside the delegate, so the previous items stay if the
                     // delegate does not run. A fetch that fails after this point leaves the list
                     // empty.
                     newsList.Clear();
                     NewsItem obj = await NewsService.GetTaskObjAsync();
                     foreach (var item in obj.Newslist)
                     {
                         newsList.Add(item);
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
