/*
 * Loads a list of keywords from the price service and, for the selected keyword, its grades and
 * prices. ExecuteLoadKeywordsCommand fills KeywordList and must run first.
 * ExecuteLoadPricesCommand, reached through LoadPricesCommand, reads KeywordList at SelectedIndex
 * to pick the ID it requests. The price load then fills PricesList, GradeList and PricesAllList,
 * which pairs each grade with its price. Both loads share the inherited IsBusy flag.
 */
using DranoLia.Models.Price;
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace DranoLia.ViewModels.Price
{
    public class PriceViewModel : BaseViewModel
    {
        private string keywordID = "";
        private Services.Price.IPriceService PriceService;

        public ObservableCollection<KeywordInstance> KeywordList { get; set; }
        public ObservableCollection<GradeinstanceList> GradeList { get; set; }
        public ObservableCollection<Prices> PricesList { get; set; }
        public ObservableCollection<PriceAllList> PricesAllList { get; set; }
        public Command LoadPricesCommand { get; set; }

        public PriceViewModel()
        {
            PriceService = DependencyService.Get<Services.Price.IPriceService>();
            KeywordList = new ObservableCollection<KeywordInstance>();
            GradeList = new ObservableCollection<GradeinstanceList>();
            PricesList = new ObservableCollection<Prices>();
            PricesAllList = new ObservableCollection<PriceAllList>();
            LoadPricesCommand = new Command(async () => await ExecuteLoadPricesCommand());
        }

        public string KeywordID
        {
            get => keywordID;
            set => SetProperty(ref keywordID, value);
        }

        private int selectedIndex;

        public int SelectedIndex
        {
            get { return selectedIndex; }
            set { SetProperty(ref selectedIndex, value); }
        }

        public async Task ExecuteLoadKeywordsCommand()
        {
            if (IsBusy)
                return;

            IsBusy = true;
            // Cleared before the wrapper, so the list stays empty if the delegate does not run or
            // the request fails.
            KeywordList.Clear();

            await App.ExecuteIfConnected(async () =>
            {
                try
                {
                    PriceItem obj = await PriceService.GetTaskObjAsyncByID("0");
                    foreach (var item in obj.KeywordInstance)
                    {
                        KeywordList.Add(item);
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

        async Task ExecuteLoadPricesCommand()
        {
            if (IsBusy)
                return;

            IsBusy = true;

            await App.ExecuteIfConnected(async () =>
            {
                try
                {
                    // Read before any list is cleared. An out-of-range SelectedIndex, such as 0 on
                    // an empty KeywordList, throws here and leaves the previous lists as they
                    // were.
                    this.KeywordID = KeywordList[SelectedIndex].Keywordid.ToString();

                    PricesList.Clear();
                    GradeList.Clear();
                    PricesAllList.Clear();
                    PriceItem obj = await PriceService.GetTaskObjAsyncByID(this.KeywordID);

                    foreach (var item in obj.Prices.Values.ToList())
                    {
                        PricesList.Add(item);
                    }

                    foreach (var item in obj.GradeinstanceList)
                    {
                        GradeList.Add(item);
                    }

                    // PricesAllList gets one entry per grade, in GradeList order, whether or not
                    // the response holds a price for that grade.
                    for (int i = 0; i < GradeList.Count; i++)
                    {
                        var item = new PriceAllList();
                        item.Gradeid = GradeList[i].Gradeid;
                        item.CurPrice = "0000";
                        // The price is looked up with the grade ID as a string key and falls back
                        // to "0000" when no key matches. For example, grades 3 and 5 with the
                        // single key "3" give grade 3 its CurPrice text and grade 5 the value
                        // "0000".
                        item.CurPrice = obj.Prices.Where(x => x.Key.Equals(GradeList[i].Gradeid.ToString())).Select(x => x.Value.CurPrice.ToString()).FirstOrDefault() ?? item.CurPrice;
                        item.Gradename = GradeList[i].Gradename;

                        PricesAllList.Add(item);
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
