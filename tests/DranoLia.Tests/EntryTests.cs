/*
 * Checks that a fresh start shows the welcome page inside a NavigationPage, with a version label
 * reading "v " followed by the app's current version.
 */
using DranoLia.Views.Welcome;
using Xamarin.Forms;
using Xunit;

namespace DranoLia.Tests;

public class EntryTests
{
    [Fact]
    public async Task StartShowsWelcomeWithTheVersion()
    {
        await using var host = await AppHost.StartAsync();
        Assert.IsType<NavigationPage>(host.App.MainPage);
        await host.ShownAsync<WelcomePage>();
        Assert.Equal("v " + Xamarin.Essentials.VersionTracking.CurrentVersion, host.Find<Label>("versionlbl").Text);
    }
}
