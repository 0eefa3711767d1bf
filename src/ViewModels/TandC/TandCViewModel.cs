/*
 * Loads the terms and conditions text and exposes it as an HtmlWebViewSource through HTMLSource
 * for a web view. The service returns a JSON string whose "data" member holds an array. The
 * description of its first element becomes the HTML. loadItemCommand is a public field, and the
 * constructor does not run it. The load is not wrapped in ExecuteIfConnected and not guarded by
 * IsBusy.
 */
using System;
using Xamarin.Forms;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using DranoLia.Services.TandC;
using System.Threading.Tasks;

namespace DranoLia.ViewModels.TandC
{
    class TandCViewModel : BaseViewModel
    {
       
        public Command loadItemCommand;
        private ITandCService tAndCService;
        private HtmlWebViewSource htmlSource;
        
        public HtmlWebViewSource HTMLSource
        {
            get => htmlSource;
            set => SetProperty(ref htmlSource, value);

        }

        public TandCViewModel()
        {

            tAndCService = DependencyService.Get<ITandCService>(DependencyFetchTarget.GlobalInstance);
            loadItemCommand = new Command(async () => await ExecuteLoadItemCommand());
             
        }


        /// <summary>
        /// Parses the reply, takes data[0].description and assigns it as the HTML. Any failure,
        /// such as invalid JSON, a missing "data" key or an empty array, is swallowed and leaves
        /// HTMLSource unchanged.
        /// </summary>
        async Task ExecuteLoadItemCommand()
        {
           
                try
                {

                var htmlContent = await tAndCService.GetTandCAsync();

                    JObject obj = JObject.Parse(htmlContent);
                   
                  

                    // The "data" token is turned back into a string and parsed again as dynamic,
                    // so the member lookup below is resolved only at run time.
                    dynamic result = JsonConvert.DeserializeObject(obj["data"].ToString());
                    string strresult = result[0].description;

                HTMLSource = new HtmlWebViewSource
                {
                    Html = strresult
                };
                   
                }
                catch
                {

                }
             
           

        }
    }
}
