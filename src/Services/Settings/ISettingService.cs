/*
 * Contract for three persisted string settings: access token, login user id and profile completion
 * status.
 */
namespace DranoLia.Services.Settings
{
    public interface ISettingService
    {
        string AuthAccessToken { get; set; }
        string LoginUserID { get; set; }
        string CompleteProfile_Status { get; set; }
    }
}
