/*
 * Starts the app in-process against its own ASP.NET Core member server on a free loopback port,
 * and gives tests helpers that act on the app as a user would. StartAsync builds the server, adds
 * a middleware that counts requests in flight, and starts it. It then points the app at the server
 * through two environment variables, resets the process-wide fakes, runs the caller's beforeStart,
 * and lets Restart create and start App. Tests wait on what is shown with Until and ShownAsync,
 * drive controls with Find, Click and Tap, and read sent codes back from the server log with Otp.
 * DisposeAsync lets requests settle before it stops the server and deletes the properties file.
 */
using System.Text.RegularExpressions;
using DranoLia.Api;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xunit;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace DranoLia.Tests;

// The app started as example/ starts it (the platform's Toast handed in, App created and started),
// against a member server of its own on 127.0.0.1; the helpers drive it as a user would.
public sealed class AppHost : IAsyncDisposable
{
    public WebApplication Server;
    public App App;
    public readonly List<string> Toasts = new List<string>();
    readonly ServerLog log = new ServerLog();
    /// <summary>
    /// Changed only with Interlocked by the request middleware, and read by DisposeAsync to see
    /// whether the app is still loading.
    /// </summary>
    int requestsInFlight;
    /// <summary>
    /// Set when each request finishes; until the first request it holds the construction time, so a
    /// new host still counts as recently busy.
    /// </summary>
    DateTime lastRequest = DateTime.UtcNow;
    /// <summary>
    /// Each host gets its own properties file, so saved properties never pass from one test to the
    /// next, while Restart keeps the same file.
    /// </summary>
    readonly string propertiesPath = Path.Combine(Path.GetTempPath(), "dranolia-" + Guid.NewGuid() + ".json");

    public static async Task<AppHost> StartAsync(Action beforeStart = null)
    {
        var host = new AppHost();
        // Port 0 lets the OS pick a free port; the real address is read from Urls once the server
        // has started. The log is handed in so Otp can read what the server wrote.
        host.Server = ApiServer.Create("http://127.0.0.1:0", host.log);
        // Registered before StartAsync so it sees every request; the decrement sits in finally, so
        // a failing request still counts down.
        host.Server.Use(async (context, next) =>
        {
            Interlocked.Increment(ref host.requestsInFlight);
            try { await next(); }
            finally { host.lastRequest = DateTime.UtcNow; Interlocked.Decrement(ref host.requestsInFlight); }
        });
        await host.Server.StartAsync();
        var url = host.Server.Urls.First();
        // Both addresses point at the same server and differ only by path; they are set before
        // Restart creates App.
        Environment.SetEnvironmentVariable("DRANOLIA_API_URL", url + "/api/");
        Environment.SetEnvironmentVariable("DRANOLIA_PLACES_URL", url + "/maps/api/place/");
        Application.PropertiesPath = host.propertiesPath;
        // Static leftovers from an earlier test are reset here, before the new app starts.
        MessagingCenter.ClearSubscribers();
        Page.Dialogs.Clear();
        Page.DialogAnswers.Clear();
        await ClosePopupsAsync();
        Xamarin.Essentials.SecureStorage.RemoveAll();
        Xamarin.Essentials.Connectivity.NetworkAccess = Xamarin.Essentials.NetworkAccess.Internet;
        // The default device location; beforeStart runs after these defaults, so a test can
        // replace any of them.
        Xamarin.Essentials.Geolocation.DeviceLocation = new Xamarin.Essentials.Location(16.8409, 96.1735);
        Xamarin.Essentials.PhoneDialer.DialedNumbers.Clear();
        Xamarin.Essentials.Map.OpenedLocations.Clear();
        Plugin.LatestVersion.CrossLatestVersion.StoreVersion = null;
        Plugin.LatestVersion.CrossLatestVersion.StoreOpenedCount = 0;
        Plugin.Media.CrossMedia.QueuedPhotoPaths.Clear();
        // Runs after the defaults and before the app starts, so the app already sees the test's
        // settings when it starts.
        beforeStart?.Invoke();
        host.Restart();
        return host;
    }

    // A new start of the app on the same phone: its saved properties stay.
    public void Restart()
    {
        // Registered again on every restart, recording into the same Toasts list, and before App
        // is constructed.
        DependencyService.RegisterSingleton<Toast>(new RecordingToast(Toasts));
        App = new App();
        App.SendStart();
    }

    // the member server's state, as the tests seed and read it
    public Store Store => Server.Services.GetRequiredService<Store>();

    public Page Shown
    {
        get
        {
            // Popups sit above all pages, so the topmost popup wins over any modal or navigation
            // page.
            var popups = PopupNavigation.Instance.PopupStack;
            if (popups.Count > 0)
                return popups[popups.Count - 1];
            var modals = App.MainPage.Navigation.ModalStack;
            // With no popup, the topmost modal is used, or MainPage if there is none, and then Top
            // unwraps it.
            return Top(modals.Count > 0 ? modals[modals.Count - 1] : App.MainPage);
        }
    }

    // the modal stack is one for the whole app (as in XF): Shown starts from its top
    static Page Top(Page page)
    {
        // Nested navigation pages are unwrapped recursively until a page that is neither a
        // NavigationPage nor a Shell is reached.
        if (page is NavigationPage navigationPage)
            return Top(navigationPage.CurrentPage);
        if (page is Shell shell)
            return shell.Navigation.NavigationStack[shell.Navigation.NavigationStack.Count - 1];
        return page;
    }

    public async Task<T> ShownAsync<T>() where T : Page
    {
        // The failure message is built once, when the wait begins, so it names the page shown at
        // that moment and not at the timeout.
        await Until(() => Shown is T, typeof(T).Name + " shown, not " + Shown.GetType().Name);
        return (T)Shown;
    }

    // Welcome -> Sign in -> by phone -> LoginPage, the phone typed without its 959.
    public async Task SignInByPhoneAsync(string phone, string password)
    {
        await ShownAsync<DranoLia.Views.Welcome.WelcomePage>();
        Click("signInButton");
        await ShownAsync<DranoLia.Views.Login.SignInPhoneOrEmail.SignInPhoneOrEmailPage>();
        Click("phoneButton");
        await ShownAsync<DranoLia.Views.Login.LoginPage>();
        // Setting Text directly stands in for typing; the button click then reads these values.
        Find<Entry>("phEntry").Text = phone;
        Find<Entry>("pwdEntry").Text = password;
        Click("loginBtn");
    }

    // The member shell's flyout item of that title, chosen.
    public void OpenShellItem(string title)
    {
        var shell = (Shell)App.MainPage;
        // Single fails the test if no flyout item, or more than one, has that title.
        shell.OnFlyoutItemSelected(shell.Items.Single(item => item.Title == title));
    }

    public T Find<T>(string name) where T : Element => Find<T>(Shown, name);

    public static T Find<T>(Element root, string name) where T : Element
    {
        // Looks the name up in root's name scope; a miss fails the assertion with the name and the
        // root's type.
        var found = root.FindByName<T>(name);
        Assert.True(found != null, name + " not found on " + root.GetType().Name);
        return found;
    }

    public void Click(string name) => Find<Button>(name).SendClicked();

    /// <summary>
    /// The view's first gesture recognizer must be a TapGestureRecognizer, or the cast throws.
    /// </summary>
    public void Tap(View view) => ((TapGestureRecognizer)view.GestureRecognizers[0]).SendTapped(view);

    public string Otp(string to)
    {
        var code = log.Lines.Select(l => Regex.Match(l, "(SMS|Mail) to " + Regex.Escape(to) + ": (\\d{6})")).LastOrDefault(m => m.Success);
        Assert.True(code != null, "no code sent to " + to);
        return code.Groups[2].Value;
    }

    public async Task<string> PopupMessageAsync()
    {
        var popup = await ShownAsync<PopupPage>();
        return string.Join(" ", Texts(popup));
    }

    /// <summary>
    /// Labels come in depth-first order, root first, and labels with null or empty text are
    /// skipped.
    /// </summary>
    public static IEnumerable<string> Texts(Element root) => Descendants(root).OfType<Label>().Select(l => l.Text).Where(t => !string.IsNullOrEmpty(t));

    /// <summary>
    /// Walks LogicalChildren recursively in pre-order, lazily, so the tree is read at the moment it
    /// is enumerated.
    /// </summary>
    public static IEnumerable<Element> Descendants(Element root)
    {
        yield return root;
        foreach (var child in root.LogicalChildren)
            foreach (var element in Descendants(child))
                yield return element;
    }

    /// <summary>
    /// Polls every 20 ms. An already true condition returns at once, and the assertion fails only
    /// once the deadline has passed with the condition still false.
    /// </summary>
    public static async Task Until(Func<bool> condition, string what = "condition", int milliseconds = 20000)
    {
        var end = DateTime.UtcNow.AddMilliseconds(milliseconds);
        while (!condition())
        {
            Assert.True(DateTime.UtcNow < end, "timed out waiting for " + what);
            await Task.Delay(20);
        }
    }

    static async Task ClosePopupsAsync()
    {
        // PopAllAsync is called only when at least one popup is open.
        if (PopupNavigation.Instance.PopupStack.Count > 0)
            await PopupNavigation.Instance.PopAllAsync();
    }

    // Application.Current is shared by the tests: let the app's last loads finish against this
    // server, so that none fails after it and moves the next test's app (e.g. back to Welcome).
    public async ValueTask DisposeAsync()
    {
        // Waits at most 5 seconds for no request in flight and 300 ms with no request finishing.
        // For example, a load that ends 100 ms before this check holds disposal for about 200 ms
        // more.
        var end = DateTime.UtcNow.AddSeconds(5);
        while (DateTime.UtcNow < end && (requestsInFlight > 0 || DateTime.UtcNow - lastRequest < TimeSpan.FromMilliseconds(300)))
            await Task.Delay(20);
        // Popups are closed before the server stops, and the properties file is removed last.
        await ClosePopupsAsync();
        await Server.DisposeAsync();
        File.Delete(propertiesPath);
    }

    sealed class RecordingToast : Toast
    {
        readonly List<string> shown;
        public RecordingToast(List<string> shown) => this.shown = shown;
        /// <summary>
        /// Each shown message is appended, so tests can check toasts in the order they appeared.
        /// </summary>
        public void Show(string message) => shown.Add(message);
    }

    /// <summary>
    /// Acts as both provider and logger: every category gets this same instance, and every level is
    /// enabled. The lock is there because the server logs from several threads.
    /// </summary>
    sealed class ServerLog : ILoggerProvider, ILogger
    {
        public readonly List<string> Lines = new List<string>();
        public ILogger CreateLogger(string categoryName) => this;
        public IDisposable BeginScope<TState>(TState state) => null;
        public bool IsEnabled(LogLevel logLevel) => true;
        public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter)
        {
            lock (Lines)
                Lines.Add(formatter(state, exception));
        }
        public void Dispose() { }
    }
}
