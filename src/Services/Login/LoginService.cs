/*
 * Sends login, verification-code and password requests to the backend through the shared HTTP
 * client provider and turns the JSON replies into model objects. A successful token login also
 * stores the access token, member id and profile-completion status in the settings service. Apart
 * from the request in the token login, each request method catches exceptions from sending,
 * parsing or mapping and returns null, so callers check for null rather than catch.
 */
using DranoLia.Models.Login;
using DranoLia.Services.HttpClientProvider;
using DranoLia.Services.Settings;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;
using Newtonsoft.Json;
using DranoLia.Models.OTP;
using DranoLia.Models.Register;
using DranoLia.Utils;

namespace DranoLia.Services.Login
{
    class LoginService : ILoginService
    {
        /// <summary>
        /// Both collaborators are resolved from the Xamarin.Forms DependencyService once, when the
        /// service is constructed.
        /// </summary>
        IHttpClientProvider httpClientProvider;
        ISettingService settingService;

        public LoginService()
        {
            httpClientProvider = DependencyService.Get<IHttpClientProvider>();
            settingService = DependencyService.Get<ISettingService>();
        }

        public Task<IEnumerable<UserTokenItem>> GetTaskAsync()
        {
            throw new NotImplementedException();
        }

        public Task<UserTokenItem> GetTaskObjAsync()
        {
            throw new NotImplementedException();
        }

        public Task<IEnumerable<UserTokenItem>> PostTaskAsync(object obj)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The request is sent outside the try block, so a failing post reaches the caller as an
        /// exception, while a reply that cannot be parsed or lacks member data shows a warning
        /// popup instead. If parsing succeeds but reading Member throws, the popup still appears
        /// and the parsed item is returned, with some settings possibly already written.
        /// </summary>
        public async Task<UserTokenItem> PostTaskObjAsync(object obj)
        {
            UserTokenItem TokenItem = null;

            // The third argument passes App._NOTI_TOKEN along with the credentials object.
            var temp = await httpClientProvider.PostAsync("token", obj, App._NOTI_TOKEN);

            try
            {
                TokenItem = UserTokenItem.FromJson(temp);

                // These settings are what later calls read once the user is logged in, so they are
                // written only after the reply has parsed.
                settingService.AuthAccessToken = TokenItem.Member.AccessToken;
                settingService.LoginUserID = TokenItem.Member.MemberId.ToString();
                settingService.CompleteProfile_Status = TokenItem.Member.Complete_Profile_Status;
            }
            catch
            {
                await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(new Views.Main.MessagePopup.MessagePopup("Incorrect Username Or Password", "Warning"));
            }

            return TokenItem;
        }

        /// <summary>
        /// The reply is first parsed as a JObject, so a reply that is not a JSON object throws and
        /// the method returns null.
        /// </summary>
        public async Task<RegisterItem> RequestOTP_Phone(object obj)
        {
            RegisterItem res = null;

            try
            {
                var temp = await httpClientProvider.PostAsync("mobile/MemberRegister/SendVerificationSMS", obj);

                JObject _tempJSON = JObject.Parse(temp);

                res = JsonConvert.DeserializeObject<RegisterItem>(_tempJSON.ToString());
            }
            catch (Exception ex)
            {
            }

            return res;
        }

        /// <summary>
        /// Follows the same parse-then-deserialize path as the phone request, only against the
        /// email endpoint.
        /// </summary>
        public async Task<RegisterItem> RequestOTP_Email(object obj)
        {
            RegisterItem res = null;

            try
            {
                var temp = await httpClientProvider.PostAsync("mobile/MemberRegister/SendVerificationEmail", obj);

                JObject _tempJSON = JObject.Parse(temp);

                res = JsonConvert.DeserializeObject<RegisterItem>(_tempJSON.ToString());
            }
            catch (Exception ex)
            {

            }

            return res;
        }

        public async Task<OTPModel> CheckOTP(object obj)
        {
            OTPModel res = null;

            try
            {
                var temp = await httpClientProvider.PostAsync("mobile/MemberRegister/CheckSMSOTP", obj);

                // Unlike the two send methods, the reply goes straight to
                // GlobalFunction.ModelConverter without an intermediate JObject.
                res = GlobalFunction.ModelConverter<OTPModel>(temp);
            }
            catch (Exception ex)
            {
            }

            return res;
        }

        public async Task<ForgotItem> Forgot_Password(string NRC, string app_version)
        {
            ForgotItem forgotObj = null;

            try
            {
                // The request body is built here from the two arguments under the keys "nrc" and
                // "app_version".
                JObject param = new JObject();
                param.Add("nrc", NRC);
                param.Add("app_version", app_version);

                var temp = await httpClientProvider.PostAsync("mobile/MemberRegister/forgetPassword", param);

                forgotObj = GlobalFunction.ModelConverter<ForgotItem>(temp);
            }
            catch (Exception ex)
            {

            }

            return forgotObj;
        }

        public async Task<ForgotItem> Reset_Password(object obj)
        {
            ForgotItem resetObj = null;

            try
            {
                var temp = await httpClientProvider.PostAsync("mobile/MemberRegister/ResetPassword", obj);

                resetObj = GlobalFunction.ModelConverter<ForgotItem>(temp);
            }
            catch (Exception ex)
            {

            }

            return resetObj;
        }

        public async Task<ForgotItem> Change_Password(object obj)
        {
            ForgotItem resetObj = null;

            try
            {
                // Unlike the other password calls, this one is sent through PostDataByAuth rather
                // than PostAsync.
                var temp = await httpClientProvider.PostDataByAuth("mobile/MemberRegister/NewPassword", obj);

                resetObj = GlobalFunction.ModelConverter<ForgotItem>(temp);
            }
            catch (Exception ex)
            {

            }
            return resetObj;
        }

        public string RegenerateToken(string url)
        {
            // Reading Result blocks the calling thread until the GET finishes and returns the raw
            // response text.
            return httpClientProvider.GetAsync(url).Result;
        }
    }
}
