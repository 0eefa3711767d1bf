/*
 * Fills the bound csrList collection from the ICSRService that DependencyService supplies,
 * whenever LoadItemsCommand runs. IsBusy stops a second load from starting while one is still
 * running.
 */
using System.Threading.Tasks;
using DranoLia.Models.CSR;
using System;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using DranoLia.Services.CSR;

namespace DranoLia.ViewModels.CSR
{
    public class CSRViewModel : BaseViewModel
    {
        ICSRService CSRService;
        public ObservableCollection<Csrlist> csrList { get; set; }
        public Command LoadItemsCommand { get; set; }
        public CSRViewModel()
        {
            CSRService = DependencyService.Get<ICSRService>();
            csrList = new ObservableCollection<Csrlist>();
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
                    // Cleared before the fetch. If the call fails or item is null, the exception
                    // is swallowed and the list stays empty.
                    csrList.Clear();
                    var item = await CSRService.GetTaskObjAsync();
                    foreach (var row in item.Csrlist)
                    {
                        csrList.Add(row);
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
            // Reset again outside the callback, so IsBusy is cleared even if ExecuteIfConnected
            // does not run it.
            IsBusy = false;
        }
    }
}
