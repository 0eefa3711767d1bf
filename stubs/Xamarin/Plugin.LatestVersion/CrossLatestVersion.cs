// Stand-in for Plugin.LatestVersion: CrossLatestVersion.Current, the app's page in the store.
// The store reports the running version (VersionTracking.CurrentVersion) as the newest unless a
// test sets CrossLatestVersion.StoreVersion; OpenAppInStore is recorded in StoreOpenedCount.
using System;
using System.Threading.Tasks;
using Plugin.LatestVersion.Abstractions;
using Xamarin.Essentials;

namespace Plugin.LatestVersion
{
    public static class CrossLatestVersion
    {
        // The version the store offers; null = the running version.
        public static string StoreVersion { get; set; }

        // How many times the app opened its store page.
        public static int StoreOpenedCount { get; set; }

        public static ILatestVersion Current { get; } = new LatestVersionImplementation();
    }

    internal class LatestVersionImplementation : ILatestVersion
    {
        public Task<string> GetLatestVersionNumber()
        {
            return Task.FromResult(CrossLatestVersion.StoreVersion ?? VersionTracking.CurrentVersion);
        }

        public Task<bool> IsUsingLatestVersion()
        {
            string store = CrossLatestVersion.StoreVersion ?? VersionTracking.CurrentVersion;
            Version latest;
            Version running;
            if (Version.TryParse(store, out latest) && Version.TryParse(VersionTracking.CurrentVersion, out running))
            {
                return Task.FromResult(running.CompareTo(latest) >= 0);
            }
            return Task.FromResult(store == VersionTracking.CurrentVersion);
        }

        /// <summary>
        /// Nothing is opened here, unlike the plugin, which launches the store page.
        /// </summary>
        public Task OpenAppInStore()
        {
            CrossLatestVersion.StoreOpenedCount++;
            return Task.CompletedTask;
        }
    }
}

namespace Plugin.LatestVersion.Abstractions
{
    public interface ILatestVersion
    {
        Task<string> GetLatestVersionNumber();

        Task<bool> IsUsingLatestVersion();

        Task OpenAppInStore();
    }
}
