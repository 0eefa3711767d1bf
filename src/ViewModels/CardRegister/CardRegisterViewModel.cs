/*
 * Backs member card registration in two steps. ExecuteSaveCardUserRegister posts the member's
 * details through ICardRegisterService and keeps the reply's Status, MSG, Token and MemberID.
 * ExecuteCardUserUploadPhotoCommand uploads the photo described by uploadItem and keeps
 * ImageStatus and ImageMSG. Both methods share one IsBusy flag, so neither starts while the other
 * is running. Both swallow exceptions, which leaves the earlier property values in place.
 */
using System;
using System.Threading.Tasks;
using DranoLia.Models.CardRegister;
using DranoLia.Models.MemberDashboard;
using DranoLia.Services.CardRegister;
using DranoLia.Services.Settings;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;

namespace DranoLia.ViewModels.CardRegister
{
    class CardRegisterViewModel : BaseViewModel
    {
        ICardRegisterService CardRegisterService;
        /// <summary>
        /// Its filepath, memberID and token must be set before the upload command runs. The
        /// constructor only creates the object.
        /// </summary>
        public UploadItem uploadItem { get; set; }
        ISettingService settingService;

        string msg = string.Empty;
        public string MSG
        {
            get => msg;
            set => SetProperty(ref msg, value);
        }
        int status;
        public int Status
        {
            get => status;
            set => SetProperty(ref status, value);
        }
        int imagestatus;
        public int ImageStatus
        {
            get => imagestatus;
            set => SetProperty(ref imagestatus, value);
        }
        string imagemsg = string.Empty;
        public string ImageMSG
        {
            get => imagemsg;
            set => SetProperty(ref imagemsg, value);
        }
        string memberID = string.Empty;
        public string MemberID
        {
            get => memberID;
            set => SetProperty(ref memberID, value);
        }
        string token = string.Empty;
        public string Token
        {
            get => token;
            set => SetProperty(ref token, value);
        }

        public CardRegisterViewModel()
        {
            CardRegisterService = DependencyService.Get<ICardRegisterService>();
            settingService= DependencyService.Get<ISettingService>();
            uploadItem = new UploadItem();
        }
        public async Task ExecuteSaveCardUserRegister(CardRegisterModel item)
        {
            if (IsBusy)
                return;
            IsBusy = true;
            await App.ExecuteIfConnected(async () =>
            {
                try
                {
                    // A non-numeric LoginUserID makes Convert throw. The exception is swallowed,
                    // and nothing is sent.
                    int user_id = Convert.ToInt32(settingService.LoginUserID);
                    JObject jsonObject = new JObject();
                    // The JSON key names go out exactly as written here, with mixed casing, so
                    // renaming one changes the request body.
                    jsonObject.Add("MemberID", user_id);
                    jsonObject.Add("LoginName", item.LoginName);
                    jsonObject.Add("NRC", item.NRC);
                    jsonObject.Add("date_of_birth", item.date_of_birth);
                    jsonObject.Add("address", item.address);
                    jsonObject.Add("nrctype", item.nrctype);
                    jsonObject.Add("customer_type", item.customer_type);
                    jsonObject.Add("divisionid", item.DivisionID);
                    jsonObject.Add("townshipid", item.TownshipID);

                    var items = await CardRegisterService.SaveMemberCardUser(jsonObject);
                    if (items != null)
                    {
                        Status = items.Status;
                        MSG = items.Messages;
                        // Only the first Data entry is read. A null or empty Data keeps the Token
                        // and MemberID left by any earlier call.
                        if (items.Data != null && items.Data.Length > 0)
                        {
                            Token = items.Data[0].Token;
                            MemberID = items.Data[0].Memberid;
                        }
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
            // Cleared again outside the callback, in case ExecuteIfConnected does not run it.
            IsBusy = false;
        }
        public async Task ExecuteCardUserUploadPhotoCommand()
        {
            if (IsBusy)
                return;
            IsBusy = true;
            await App.ExecuteIfConnected(async () =>
            {
                try
                {
                    // Every value comes from uploadItem rather than from Token or MemberID, so the
                    // caller has to copy them across after registration.
                    var items = await CardRegisterService.MemberCardUserUploadPhoto(uploadItem.filepath, uploadItem.memberID, uploadItem.token);

                    if (items != null)
                    {
                        ImageStatus = items.Status;
                        ImageMSG = items.Messages;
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
            // Cleared again outside the callback, in case ExecuteIfConnected does not run it.
            IsBusy = false;
        }
    }
}
