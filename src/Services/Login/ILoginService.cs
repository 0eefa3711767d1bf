/*
 * Login contract. It inherits the fetch and post methods of IBaseService typed to UserTokenItem.
 * It adds OTP requests by phone and by email, an OTP check, and forgot, reset and change password
 * calls, the last three all answered with ForgotItem.
 */
using System.Threading.Tasks;
using DranoLia.Models.Login;
using DranoLia.Models.OTP;
using DranoLia.Models.Register;

namespace DranoLia.Services.Login
{
    public interface ILoginService : IBaseService<UserTokenItem>
    {
        Task<RegisterItem> RequestOTP_Phone(object obj);
        Task<RegisterItem> RequestOTP_Email(object obj);
        Task<OTPModel> CheckOTP(object obj);
        Task<ForgotItem> Forgot_Password(string NRC, string app_version);
        Task<ForgotItem> Reset_Password(object obj);
        Task<ForgotItem> Change_Password(object obj);
    }
}
