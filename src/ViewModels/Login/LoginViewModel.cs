/*
 * Drives the login screen and the password recovery flows. Each flow is a guarded async method
 * that sets IsBusy, builds a JSON request, calls ILoginService inside App.ExecuteIfConnected and
 * copies the reply's Status and MSG into bindable properties. The user signs in either by phone
 * (Phone_Number, Password) or by email (Email, EmailPassword). ExecuteLoginCommand picks one of
 * these, and on success it saves the username in the "Phone_Number" app setting, the password in
 * SecureStorage and the remember flag as "Checked", then replaces the main page. When "Checked"
 * reads "true", the constructor restores the saved values into whichever pair fits them.
 */
using System;
using System.Threading.Tasks;
using DranoLia.Models.OTP;
using DranoLia.Models.Login;
using Newtonsoft.Json.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using DranoLia.Services.Login;
using Newtonsoft.Json;
using DranoLia.Views.MemberCardRegister;
using Rg.Plugins.Popup.Services;
using DranoLia.Views.Main.MessagePopup;
using DranoLia.Models.Register;
using DranoLia.Services.Settings;
using DranoLia.Views.Welcome;

namespace DranoLia.ViewModels.Login
{
    internal class LoginViewModel : BaseViewModel
    {

        ILoginService loginService;
        public Command LoginCommand { get; set; }

        string phone_number = string.Empty;
        public string Phone_Number
        {
            get => phone_number;
            set => SetProperty(ref phone_number, value);
        }
        string email = string.Empty;
        public string Email
        {
            get => email;
            set => SetProperty(ref email, value);
        }
        int status;
        public int Status
        {
            get => status;
            set => SetProperty(ref status, value);
        }
        /// <summary>
        /// Starts as the generic error text set in the constructor. The login failure popup shows
        /// whatever this holds at that moment, which may be a message left by an earlier request.
        /// </summary>
        string msg = string.Empty;
        public string MSG
        {
            get => msg;
            set => SetProperty(ref msg, value);
        }
        int otptime;
        public int OTPtime
        {
            get => otptime;
            set => SetProperty(ref otptime, value);
        }
        string password = string.Empty;
        public string Password
        {
            get => password;
            set => SetProperty(ref password, value);
        }
        string emailpassword = string.Empty;
        public string EmailPassword
        {
            get => emailpassword;
            set => SetProperty(ref emailpassword, value);
        }
        bool isChecked;
        public bool IsChecked
        {
            get => isChecked;
            set => SetProperty(ref isChecked, value);
        }
        bool isemail;
        public bool IsEmail
        {
            get => isemail;
            set => SetProperty(ref isemail, value);
        }
        ISettingService settingService;
        public LoginViewModel()
        {
            settingService = DependencyService.Get<ISettingService>();
            loginService = DependencyService.Get<ILoginService>();
            LoginCommand = new Command(async () => await ExecuteLoginCommand());
            Status = 0;
            MSG = "Something went wrong!";
            Email = "";

            // Only the exact string "true" restores credentials. A missing key reads as "" and
            // skips the restore.
            if (Utils.GlobalFunction.ReadAppSetting("Checked").Equals("true"))
            {
                IsChecked = true;
                // Not awaited, so the fields are filled in after the constructor returns, once the
                // stored password has been read.
                _ = LoadRememberedCredentials();
            }
        }
        /// <summary>
        /// Phone and email usernames are both saved under the "Phone_Number" key, so the content of
        /// the value decides which field pair receives it.
        /// </summary>
        private async Task LoadRememberedCredentials()
        {
            bool IsEmail_Digit = false;
            string saved_number = Utils.GlobalFunction.ReadAppSetting("Phone_Number");
            string saved_password = await ReadStoredPassword();
            {
                Phone_Number = saved_number;
                Password = saved_password;
                string _number = Phone_Number.Trim();
                for (int i = 0; i < _number.Length; i++)
                {
                    if (!Char.IsDigit(_number[i]))
                    {
                        IsEmail_Digit = true;
                        break;
                    }
                }
                if (IsEmail_Digit)
                {
                    Email = Phone_Number;
                    EmailPassword = Password;
                    Phone_Number = "";
                    Password = "";
                }
            }
        }
        /// <summary>
        /// Checks the plain "Password" app setting first. A value found there is copied into
        /// SecureStorage, the setting is cleared, and the value is returned. Otherwise
        /// SecureStorage is read, and a missing entry becomes "". If SecureStorage throws, the
        /// plain setting's value is returned, which may be "".
        /// </summary>
        private static async Task<string> ReadStoredPassword()
        {
            string legacy = Utils.GlobalFunction.ReadAppSetting("Password");
            try
            {
                if (!string.IsNullOrEmpty(legacy))
                {
                    await SecureStorage.SetAsync("Password", legacy);
                    Utils.GlobalFunction.WriteAppSetting("Password", "");
                    return legacy;
                }
                return await SecureStorage.GetAsync("Password") ?? "";
            }
            catch (Exception)
            {
                return legacy;
            }
        }
        /// <summary>
        /// Write failures are ignored, so login can still succeed while the password goes
        /// unremembered.
        /// </summary>
        private static async Task StorePassword(string value)
        {
            try
            {
                await SecureStorage.SetAsync("Password", value);
            }
            catch (Exception)
            {
            }
        }
        public async Task ExecuteLoginCommand()
        {
            // 0 means email login and 1 means phone login. The same value is sent as LoginType.
            int Logintype = 0;
            if (IsBusy)
                return;
            IsBusy = true;
            await App.ExecuteIfConnected(async () =>
            {
                try
                {
                    JObject jsonObject = new JObject();
                    string saved_phone = "";
                    string saved_password = "";
                    // All four inputs are trimmed before they are compared, so stray spaces do not
                    // break the match with the saved values.
                    string enter_email = Email.Trim();
                    string enter_email_Pword = EmailPassword.Trim();

                    string enter_phone = Phone_Number.Trim();
                    string enter_Pword = Password.Trim();

                    saved_phone = Utils.GlobalFunction.ReadAppSetting("Phone_Number");
                    // Reading the password here can also move a plain-setting password into
                    // SecureStorage.
                    saved_password = await ReadStoredPassword();

                    if (saved_phone == enter_email && saved_password == enter_email_Pword)
                    {
                        if (!string.IsNullOrEmpty(enter_phone.Trim()) && !string.IsNullOrEmpty(enter_Pword.Trim()))
                        {
                            Logintype = 1;
                        }
                        else
                        {
                            Logintype = 0;
                        }
                    }
                    else if (saved_phone == enter_phone && saved_password == enter_Pword)
                    {
                        // This is the mirror case: the saved values match the phone pair, so a
                        // filled email pair means email login.
                        if (!string.IsNullOrEmpty(enter_email.Trim()) && !string.IsNullOrEmpty(enter_email_Pword.Trim()))
                        {
                            Logintype = 0;
                        }
                        else
                        {
                            Logintype = 1;
                        }
                    }
                    else if (!string.IsNullOrEmpty(enter_phone.Trim()) && !string.IsNullOrEmpty(enter_Pword.Trim()))
                        Logintype = 1;
                    else
                        Logintype = 0;


                    // Only the chosen pair is sent. The other pair's fields are ignored.
                    if (Logintype == 0)
                    {
                        jsonObject.Add("username", Email.Trim());
                        jsonObject.Add("password", EmailPassword.Trim());
                    }
                    else
                    {
                        // Phone logins get the fixed "959" prefix before the typed digits, so
                        // "912345678" is sent as "959912345678".
                        jsonObject.Add("username", "959" + Phone_Number.Trim());
                        jsonObject.Add("password", Password.Trim());
                    }

                    jsonObject.Add("LoginType", Logintype);
                    string version = VersionTracking.CurrentVersion;
                    jsonObject.Add("app_version", version);
                    var items = await loginService.PostTaskObjAsync(jsonObject);
                    // Success is recognised only by this exact message. Any other reply, or a null
                    // member, ends the attempt with no navigation and no popup.
                    if (items?.Member?.Message == "Login Successfully")
                    {
                        if (IsChecked)
                        {
                            Utils.GlobalFunction.WriteAppSetting("Checked", "true");
                        }
                        else
                            Utils.GlobalFunction.WriteAppSetting("Checked", "false");
                        // The username and password are saved whatever IsChecked is. IsChecked
                        // only decides whether the constructor restores them next time.
                        if (Logintype == 0)
                        {
                            Utils.GlobalFunction.WriteAppSetting("Phone_Number", Email.Trim());
                            await StorePassword(EmailPassword.Trim());
                        }
                        else
                        {
                            Utils.GlobalFunction.WriteAppSetting("Phone_Number", Phone_Number.Trim());
                            await StorePassword(Password.Trim());
                        }

                        // Complete Page
                        {
                            // An available update always leads to WelcomePage. Otherwise "need"
                            // opens card registration with the phone number and "no_need" opens
                            // the main page. Any other value leaves the login page in place, and a
                            // null status throws into the catch below.
                            var status = settingService.CompleteProfile_Status;

                            if (status.Equals("need"))
                            {
                                if (App._IsUpDateAvailable)
                                {
                                    Application.Current.MainPage = new NavigationPage(new WelcomePage());
                                }
                                else
                                {
                                    // After an email login, Phone_Number may be empty here.
                                    Application.Current.MainPage = new MemberCardRegisterPage(Phone_Number);
                                }
                            }
                            else if (status.Equals("no_need"))
                            {
                                if (App._IsUpDateAvailable)
                                {
                                    Application.Current.MainPage = new NavigationPage(new WelcomePage());
                                }
                                else
                                {
                                    Application.Current.MainPage = new Views.Main.MainPage();
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    // Shown for any exception, including a failed service call, with MSG as it
                    // stands at that moment.
                    await PopupNavigation.Instance.PushAsync(new MessagePopup(MSG, "Warning"), true);
                }
                finally
                {
                    IsBusy = false;
                }
            });
            // Also cleared outside the callback, in case ExecuteIfConnected does not run it.
            IsBusy = false;
        }
        public async Task ExecuteForgetPassword(string NRC)
        {
            if (IsBusy)
                return;
            IsBusy = true;
            await App.ExecuteIfConnected(async () =>
            {
                try
                {
                    var version = VersionTracking.CurrentVersion;
                    var items = await loginService.Forgot_Password(NRC, version);
                    if (items != null)
                    {
                        if (items.Data != null)
                        {
                            // Each entry overwrites the fields, so with several entries the last
                            // one decides. Within an entry a phone number wins over an email, and
                            // the other field is cleared so only one of them stays filled.
                            foreach (var item in items.Data)
                            {
                                if (!string.IsNullOrEmpty(item.Phone))
                                {
                                    Phone_Number = item.Phone;
                                    Email = "";
                                }
                                else if (!string.IsNullOrEmpty(item.Email))
                                {
                                    Email = item.Email;
                                    Phone_Number = "";
                                }
                                else
                                {
                                    // An entry with neither value shows the server message right
                                    // away, before Status and MSG are updated.
                                    await PopupNavigation.Instance.PushAsync(new MessagePopup(items.Messages,"Warning!"), true);
                                }
                            }
                        }
                        Status = items.Status;
                        MSG = items.Messages;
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
            IsBusy = false;
        }
        public async Task ExecuteResetPassword(OTPModel OTP)
        {
            if (IsBusy)
                return;
            IsBusy = true;
            await App.ExecuteIfConnected(async () =>
            {
                try
                {
                    JObject jsonObject = new JObject();
                    // The OTP model's fields are sent as given. Unlike ExecuteChangePassword, no
                    // userid is added.
                    jsonObject.Add("newpassword", OTP.NewPassword);
                    jsonObject.Add("oldpassword", OTP.OldPassword);
                    jsonObject.Add("phone", OTP.Phone);
                    jsonObject.Add("mail", OTP.Email);
                    jsonObject.Add("otpcode", OTP.OTP);
                    jsonObject.Add("type", OTP.Type);
                    var items = await loginService.Reset_Password(jsonObject);
                    if (items != null)
                    {
                        Status = items.Status;
                        MSG = items.Messages;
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
            IsBusy = false;
        }
        public async Task ExecuteChangePassword(OTPModel OTP)
        {
            if (IsBusy)
                return;
            IsBusy = true;
            await App.ExecuteIfConnected(async () =>
            {
                try
                {
                    JObject jsonObject = new JObject();
                    jsonObject.Add("newpassword", OTP.NewPassword);
                    jsonObject.Add("oldpassword", OTP.OldPassword);
                    jsonObject.Add("phone", OTP.Phone);
                    jsonObject.Add("mail", OTP.Email);
                    jsonObject.Add("otpcode", OTP.OTP);
                    // userid comes from the logged-in session and is the only field not taken from
                    // the OTP model.
                    jsonObject.Add("userid", settingService.LoginUserID);
                    jsonObject.Add("type", OTP.Type);
                    var items = await loginService.Change_Password(jsonObject);
                    if (items != null)
                    {
                        Status = items.Status;
                        MSG = items.Messages;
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
            IsBusy = false;
        }
        public async Task ExecutePhone(string phone)
        {
            if (IsBusy)
                return;
            IsBusy = true;
            await App.ExecuteIfConnected(async () =>
            {
                try
                {
                    var version = VersionTracking.CurrentVersion;
                    JObject jsonObject = new JObject();
                    jsonObject.Add("PhoneNo", phone);
                    // type is sent as the fixed value 1, the same as in ExecuteEmail.
                    jsonObject.Add("type", 1);
                    jsonObject.Add("app_version", version);

                    var items = await loginService.RequestOTP_Phone(jsonObject);
                    if (items != null)
                    {
                        Status = items.Status;
                        MSG = items.Messages;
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
            IsBusy = false;
        }
        public async Task ExecuteEmail(string email)
        {
            if (IsBusy)
                return;
            IsBusy = true;
            await App.ExecuteIfConnected(async () =>
            {
                try
                {
                    var version = VersionTracking.CurrentVersion;
                    JObject jsonObject = new JObject();
                    jsonObject.Add("mail", email);
                    jsonObject.Add("type", 1);
                    jsonObject.Add("app_version", version);
                    var items = await loginService.RequestOTP_Email(jsonObject);
                    if (items != null)
                    {
                        Status = items.Status;
                        MSG = items.Messages;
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
            IsBusy = false;
        }
        public async Task ExecuteOTPCheck(OTPModel otpmodel)
        {
            if (IsBusy)
                return;
            IsBusy = true;
            await App.ExecuteIfConnected(async () =>
            {
                try
                {
                    JObject jsonObject = new JObject();
                    // A blank Email sends the phone number. Otherwise only the email is sent.
                    if (string.IsNullOrEmpty(otpmodel.Email))
                        jsonObject.Add("PhoneNo", otpmodel.Phone);
                    else
                        jsonObject.Add("mail", otpmodel.Email);
                    // The OTP goes under the key "optcode", which differs from the "otpcode" key
                    // used by the reset and change requests.
                    jsonObject.Add("optcode", otpmodel.OTP);
                    var items = await loginService.CheckOTP(jsonObject);
                    if (items != null)
                    {
                        // This reply type uses lowercase status and messages members.
                        Status = items.status;
                        MSG = items.messages;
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
            IsBusy = false;
        }
    }
}
