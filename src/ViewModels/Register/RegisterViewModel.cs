/*
 * Supports a registration screen by filling picker lists, posting the registration form and
 * uploading a photo. Customer types, regions and townships are loaded into observable collections.
 * Townships are requested per division ID passed in by the caller. ExecuteRegister stores the
 * reply's Status, MSG, Token and MemberID. UploadPhotoCommand sends the file path, member ID and
 * token held in uploadItem. Loading customer types, registering and uploading are guarded by
 * IsBusy. The region and township loads neither check nor set it, so they can run alongside those
 * calls.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;
using Newtonsoft.Json.Linq;
using DranoLia.Services.Register;
using DranoLia.Services.Settings;
using DranoLia.Models.Register;
using DranoLia.Models.MemberDashboard;

namespace DranoLia.ViewModels.Register
{
    class RegisterViewModel : BaseViewModel
    {
        /// <summary>
        /// Customer types, filled by ExecuteLoadItemsCommand.
        /// </summary>
        public ObservableCollection<Datum> dataList { get; set; }
        public ObservableCollection<State> regionList { get; set; }
        public ObservableCollection<Township> townshipList { get; set; }
        /// <summary>
        /// UploadPhotoCommand reads filepath, memberID and token from here. This class never copies
        /// Token or MemberID into it, so the caller must fill it before uploading.
        /// </summary>
        public UploadItem uploadItem { get; set; }


        public Command LoadAllRegionCommand { get; set; }
        public Command LoadItemsCommand { get; set; }
        public Command UploadPhotoCommand { get; set; }


        private IRegisterService registerService;
        private ISettingService settingService;
        string msg = string.Empty;
        int status;
        string memberID = string.Empty;
        string token = string.Empty;
        public RegisterViewModel()
        {
            // Any failure while resolving services or building collections and commands is
            // swallowed. Members not yet assigned then stay null.
            try
            {
                registerService = DependencyService.Get<IRegisterService>(DependencyFetchTarget.GlobalInstance);
                settingService = DependencyService.Get<ISettingService>(DependencyFetchTarget.GlobalInstance);

                dataList = new ObservableCollection<Datum>();
                regionList = new ObservableCollection<State>();
                townshipList = new ObservableCollection<Township>();

                uploadItem = new UploadItem();

                // Only these three loads are exposed as commands. ExecuteLoadTownshipCommand and
                // ExecuteRegister are called directly with their arguments.
                LoadAllRegionCommand = new Command(async () => await ExecuteLoadRegionCommand());
                LoadItemsCommand = new Command(async () => await ExecuteLoadItemsCommand());
                UploadPhotoCommand = new Command(async () => await ExecuteUploadPhotoCommand());
            }
            catch
            {

            }

        }

        /// <summary>
        /// Requests the customer type list for the logged-in member and copies its Data into
        /// dataList.
        /// </summary>
        public async Task ExecuteLoadItemsCommand()
        {
            if (IsBusy)
            {
                return;
            }
            IsBusy = true;
            await App.ExecuteIfConnected(async () =>
                 {
                     try
                     {
                         // Cleared first, so a failed request leaves the list empty rather than
                         // stale.
                         dataList.Clear();
                         var param = new JObject();
                         param.Add("MemberID", settingService.LoginUserID);
                         var item = await registerService.GetCustomerTypeList(param);

                         // A null reply or a null Data throws here. The catch swallows it, leaving
                         // dataList empty.
                         foreach (var ditem in item.Data)
                         {
                             dataList.Add(ditem);
                         }
                     }
                     catch
                     {

                     }
                     finally
                     {
                         IsBusy = false;
                     }
                 }); IsBusy = false;
        }


        /// <summary>
        /// Loads every region into regionList with no parameters. It has no IsBusy guard, so it may
        /// overlap other loads.
        /// </summary>
        public async Task ExecuteLoadRegionCommand()
        {
            await App.ExecuteIfConnected(async () =>
                {
                    try
                    {
                        regionList.Clear();

                        var items = await registerService.GetAllRegionList();

                        foreach (var ditem in items.Data)
                        {
                            regionList.Add(ditem);
                        }



                    }
                    catch (Exception)
                    {

                    }
                });
        }


        /// <summary>
        /// Replaces townshipList with the townships of the given division. The ID is sent under the
        /// lowercase key "divisionid".
        /// </summary>
        public async Task ExecuteLoadTownshipCommand(int DivisionID)
        {
            await App.ExecuteIfConnected(async () =>
                {
                    try
                    {
                        // Emptied before the request, so townships from a previously chosen
                        // division do not linger even when this request fails.
                        townshipList.Clear();

                        var param = new JObject();
                        param.Add("divisionid", DivisionID);

                        var item = await registerService.GetTownshipList(param);

                        foreach (var ditem in item.Data)
                        {
                            townshipList.Add(ditem);
                        }

                    }
                    catch (Exception)
                    {

                    }
                });
        }

        public int Status
        {
            get => status;
            set => SetProperty(ref status, value);
        }
        public string MSG
        {
           get => msg;
           set => SetProperty(ref msg, value);
        }

        public string MemberID
        {
            get => memberID;
            set => SetProperty(ref memberID, value);
        }
        public string Token
        {
            get => token;
            set => SetProperty(ref token, value);
        }

        /// <summary>
        /// Posts the registration form built from item. From the reply it stores Status and MSG,
        /// plus Token and MemberID when data is returned.
        /// </summary>
        public async Task ExecuteRegister(RegisterModel item)
        {
            if (IsBusy)
            {
                return;
            }
            IsBusy = true;
            await App.ExecuteIfConnected(async () =>
                {
                    try
                    {

                        var param = new JObject();

                        param.Add("LoginName", item.LoginName);
                        param.Add("password", item.password);
                        param.Add("NRC", item.NRC);
                        // "959" is prepended to item.phone, so the caller supplies the number
                        // without it. For example, "91234567" is sent as "95991234567".
                        param.Add("phone", "959" + item.phone);
                        param.Add("mail", item.mail);
                        param.Add("date_of_birth", item.date_of_birth);
                        param.Add("address", item.address);
                        param.Add("type", item.type);
                        param.Add("nrctype", item.nrctype);
                        param.Add("otpcode", item.otpcode);
                        param.Add("customer_type", item.customer_type);
                        param.Add("divisionid", item.DivisionID);
                        param.Add("townshipid", item.TownshipID);
                        RegisterItem registerItem = await registerService.PostTaskObjAsync(param);


                        // Status and MSG are not reset before the call. A null reply or an
                        // exception leaves whatever values they held before.
                        if(registerItem != null)
                        {
                            Status = registerItem.Status;
                            MSG = registerItem.Messages;
                            // Only the first element of Data is read. An empty non-null Data
                            // throws after Status and MSG were already set, and the catch swallows
                            // it.
                            if (registerItem.Data!=null)
                            {
                                Token = registerItem.Data[0].Token;
                                MemberID = registerItem.Data[0].Memberid;
                            }
                        }

                    }
                    catch
                    {

                    }
                    finally
                    {
                        IsBusy = false;
                    }
                });
            IsBusy = false;
        }

        /// <summary>
        /// Uploads the photo described by uploadItem and copies the reply's Status and Messages
        /// into Status and MSG.
        /// </summary>
        public async Task ExecuteUploadPhotoCommand()
        {
            if (IsBusy)
            {
                return;
            }
            IsBusy = true;
            await App.ExecuteIfConnected(async () =>
            {
                try
                {

                    RegisterItem registerItem = await registerService.UploadPhoto(uploadItem.filepath, uploadItem.memberID, uploadItem.token);

                    if (registerItem != null)
                    {
                        Status = registerItem.Status;
                        MSG = registerItem.Messages;
                    }

                }
                catch
                {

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
