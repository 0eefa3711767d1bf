// Stand-in for Xamarin.Essentials: VersionTracking (the installed app's version name).
using System.Reflection;
using Xamarin.Forms;

namespace Xamarin.Essentials
{
    public static class VersionTracking
    {
        // Set by a test or the example to play another installed version; null = the app's own version.
        public static string CurrentVersionOverride { get; set; }

        // The version of the app assembly (the running Application's, else the entry assembly).
        public static string CurrentVersion
        {
            get
            {
                if (CurrentVersionOverride != null)
                {
                    return CurrentVersionOverride;
                }
                Assembly assembly = Application.Current != null ? Application.Current.GetType().Assembly : Assembly.GetEntryAssembly();
                if (assembly == null)
                {
                    return "1.0";
                }
                AssemblyInformationalVersionAttribute informational = assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>();
                if (informational != null && !string.IsNullOrEmpty(informational.InformationalVersion))
                {
                    string version = informational.InformationalVersion;
                    int metadata = version.IndexOf('+');
                    return metadata >= 0 ? version.Substring(0, metadata) : version;
                }
                return assembly.GetName().Version.ToString();
            }
        }
    }
}
