/*
 * Stores each setting in Application.Current.Properties under a key equal to the property name,
 * and reads it back through GlobalFunction.ReadAppSetting with that same key.
 */
using DranoLia.Utils;
using Xamarin.Forms;

namespace DranoLia.Services.Settings
{
    public class SettingService : ISettingService
    {
        public string AuthAccessToken
        {
            get => GlobalFunction.ReadAppSetting("AuthAccessToken");
            set => Save("AuthAccessToken", value);
        }

        public string LoginUserID
        {
            get => GlobalFunction.ReadAppSetting("LoginUserID");
            set => Save("LoginUserID", value);
        }

        public string CompleteProfile_Status
        {
            get => GlobalFunction.ReadAppSetting("CompleteProfile_Status");
            set => Save("CompleteProfile_Status", value);
        }

        void Save(string key, string value)
        {
            Application.Current.Properties[key] = value;
            // The save is started but not awaited, so the value is in memory at once while the
            // write to storage finishes later. Application.Current must be set, or this throws.
            Application.Current.SavePropertiesAsync();
        }
    }
}
