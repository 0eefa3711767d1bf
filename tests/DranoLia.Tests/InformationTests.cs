/*
 * Tests each information page against the seed data of a fresh member server, each test starting
 * its own AppHost. Pages are reached either as a guest, by skipping from Welcome to Home and
 * clicking a button (GuestAsync), or as the seeded card member through the shell flyout
 * (SignInAsync), which completes the profile if it is asked for. Because pages load
 * asynchronously, lists and maps are checked only after waiting with AppHost.Until. Some tests
 * change Store between loads, or start with a changed fake such as no network or no location, to
 * see how the app reacts.
 */
using DranoLia.Views.About;
using DranoLia.Views.CSR;
using DranoLia.Views.CSRDetail;
using DranoLia.Views.Contact.Message;
using DranoLia.Views.Main;
using DranoLia.Views.MemberCardRegister;
using DranoLia.Views.TandC;
using DranoLia.Views.Home;
using DranoLia.Views.MapPinPopUp;
using DranoLia.Views.Nearby;
using DranoLia.Views.News;
using DranoLia.Views.NewsDetails;
using DranoLia.Views.Price;
using DranoLia.Views.Stations;
using DranoLia.Views.Welcome;
using Xamarin.Forms;
using Xunit;

namespace DranoLia.Tests;

// The information pages: news, fuel prices, CSR, About, Contact us, terms and conditions, stations map, nearby stations.
public class InformationTests
{
    [Fact]
    public async Task NewsListOpensItsDetail()
    {
        await using var host = await AppHost.StartAsync();
        await GuestAsync(host, "newsButton");
        await host.ShownAsync<NewsPage>();
        var list = host.Find<ListView>("newsListView");
        // News arrives from the server asynchronously, so the test waits for the templated cells
        // before it reads them.
        await AppHost.Until(() => list.TemplatedItems.Count == 3, "three news listed");
        // Each cell's first non-empty label text is compared with the seeded titles, in server
        // order.
        Assert.Equal(new[] { "ဒီဇင်ဘာ ဆီဈေးနှုန်း", "စနေ၊ တနင်္ဂနွေ ကြယ်နှစ်ဆ", "လှိုင်တွင် ဆိုင်ခွဲသစ်" }, list.TemplatedItems.Select(cell => AppHost.Texts(cell).First()));

        // Taps the second item, taking the actual object from ItemsSource so the tap event carries
        // the bound item.
        list.NotifyItemTapped(list.ItemsSource.Cast<object>().ElementAt(1));
        await host.ShownAsync<NewsDetailPage>();
        Assert.Equal("စနေ၊ တနင်္ဂနွေ ကြယ်နှစ်ဆ", host.Find<Label>("newsTitleLabel").Text);
        // The label shows the server's date as month name, day, year and 12-hour time.
        Assert.Equal("November 28 2026 9:00 AM", host.Find<Label>("newsDateLabel").Text);
        Assert.Equal("Throughout December every litre bought on a Saturday or a Sunday earns double stars at all Harbor Fuels stations.", host.Find<Label>("newsDesLabel").Text);
    }

    [Fact]
    public async Task FuelPricesByKeywordAndReload()
    {
        await using var host = await AppHost.StartAsync();
        // Taken before the page opens; the shown time is accepted if it matches this moment or the
        // moment of the check, so a minute rolling over in between does not fail the test.
        var opened = DateTime.Now;
        await GuestAsync(host, "priceButton");
        var page = await host.ShownAsync<PricePage>();
        var picker = host.Find<Picker>("picker");
        // The price list has no name to look up, so the page's single ListView is found by type.
        var list = AppHost.Descendants(page).OfType<ListView>().Single();
        await AppHost.Until(() => Prices(list).Length == 4, "Yangon's prices shown");
        Assert.Equal(new[] { "Yangon", "Mandalay" }, picker.Items);
        // A row is its labels joined by spaces: fuel name, then price.
        Assert.Equal(new[] { "Octane 92 2450", "Octane 95 2600", "Diesel 2550", "Premium Diesel 2700" }, Prices(list));
        // Date and time labels joined must read like "dd MMMM yyyy h:mm tt" for one of the two
        // moments.
        Assert.Contains(host.Find<Label>("dateLabel").Text + " " + host.Find<Label>("timeLabel").Text, new[] { opened, DateTime.Now }.Select(t => t.ToString("dd MMMM yyyy h:mm tt")));

        // Choosing the second keyword replaces the list with that keyword's four prices.
        picker.SelectedIndex = 1;
        await AppHost.Until(() => Prices(list).SequenceEqual(new[] { "Octane 92 2480", "Octane 95 2630", "Diesel 2570", "Premium Diesel 2720" }), "Mandalay's prices shown");

        // The store changes between loads, so the row can show 2500 only if selecting the keyword
        // asks the server again.
        host.Store.Data.PriceKeywords[0].Prices["1"] = 2500;
        picker.SelectedIndex = 0;
        await AppHost.Until(() => Prices(list).FirstOrDefault() == "Octane 92 2500", "Yangon's new price shown");
        host.Store.Data.PriceKeywords[0].Prices["1"] = 2510;
        // The reload tap fetches again; afterwards the picker still has the first keyword and the
        // reload image is enabled again.
        host.Tap(host.Find<Image>("reload"));
        await AppHost.Until(() => Prices(list).FirstOrDefault() == "Octane 92 2510", "reloaded price shown");
        Assert.Equal(0, picker.SelectedIndex);
        Assert.True(host.Find<Image>("reload").IsEnabled);
    }

    [Fact]
    public async Task CsrListOpensItsDetail()
    {
        await using var host = await AppHost.StartAsync();
        await GuestAsync(host, "csrButton");
        await host.ShownAsync<CSRPage>();
        var list = host.Find<ListView>("csrListView");
        await AppHost.Until(() => list.TemplatedItems.Count == 2, "two CSR articles listed");
        Assert.Equal(new[] { "သန်လျင်အတွက် သစ်ပင်များ", "ဗဟန်းအတွက် ကျောင်းလွယ်အိတ်များ" }, list.TemplatedItems.Select(cell => AppHost.Texts(cell).First()));

        // Taps the first article through its bound object.
        list.NotifyItemTapped(list.ItemsSource.Cast<object>().First());
        await host.ShownAsync<CSRDetailPage>();
        Assert.Equal("သန်လျင်အတွက် သစ်ပင်များ", host.Find<Label>("csrTitleLabel").Text);
        Assert.Equal("October 5 2026 8:30 AM", host.Find<Label>("csrDateLabel").Text);
        Assert.Equal("သစ်ပင် ၂၀၀၀ စိုက်ပျိုးခဲ့သည်။", host.Find<Label>("csrDesLabel").Text);
    }

    [Fact]
    public async Task NewsWithoutInternetWarnsAndListsNothing()
    {
        // The network is off before the app starts, so the first load of news meets no connection.
        await using var host = await AppHost.StartAsync(() => Xamarin.Essentials.Connectivity.NetworkAccess = Xamarin.Essentials.NetworkAccess.None);
        await GuestAsync(host, "newsButton");
        // The popup's label texts are joined with spaces, title first.
        Assert.Equal("Warning There is no internet connection. Please check your connection and try again.", await host.PopupMessageAsync());
        // Closing the warning leaves the list with no cells.
        await PopupClosedAsync(host, "OK");
        Assert.Empty(host.Find<ListView>("newsListView").TemplatedItems);
    }

    [Fact]
    public async Task AboutShowsTheCompany()
    {
        await using var host = await AppHost.StartAsync();
        await GuestAsync(host, "aboutButton");
        await host.ShownAsync<AboutPage>();
        // The leading spaces are part of the label text and must match exactly.
        Assert.StartsWith("          Harbor Fuels Co., Ltd. was incorporated in 2010", host.Find<Label>("aboutLabel").Text);
        Assert.Contains("Service is our motto", host.Find<Label>("aboutLabel").Text);
    }

    [Fact]
    public async Task StationsMapPinsAndPinPopup()
    {
        // This device location is set before start, and the map is expected to centre on it.
        await using var host = await AppHost.StartAsync(() => Xamarin.Essentials.Geolocation.DeviceLocation = new Xamarin.Essentials.Location(16.80, 96.15));
        await GuestAsync(host, "stationsButton");
        await host.ShownAsync<StationsPage>();
        var map = host.Find<Xamarin.Forms.GoogleMaps.Map>("map");
        await AppHost.Until(() => map.Pins.Count == 5, "five station pins");
        Assert.Equal((16.80, 96.15), (map.VisibleRegion.Center.Latitude, map.VisibleRegion.Center.Longitude));
        Assert.Equal((16.8130, 96.1570), (map.Pins[1].Position.Latitude, map.Pins[1].Position.Longitude));

        // SendPinClicked must report the click as handled before the pin popup appears.
        Assert.True(map.SendPinClicked(map.Pins[1]));
        await host.ShownAsync<MapPinPopUpPage>();
        Assert.Equal("Harbor Fuels Bahan", host.Find<Label>("StationName").Text);
        Assert.Equal("45 Dhammazedi Road, Bahan, Yangon", host.Find<Label>("Address").Text);
        Assert.Equal("01 555 0102", host.Find<Label>("Phone").Text);
        // In the popup opened from a map pin, the route button is hidden.
        Assert.False(host.Find<Button>("RouteButton").IsVisible);
        // Tapping the phone label dials it; the fake dialer records the number exactly as shown.
        host.Tap(host.Find<Label>("Phone"));
        Assert.Equal(new[] { "01 555 0102" }, Xamarin.Essentials.PhoneDialer.DialedNumbers);
    }

    [Fact]
    public async Task StationsLoadWithoutALocationAndAgainWhenShownAgain()
    {
        // With no device location the stations must still load; the shell is reached by signing
        // in.
        await using var host = await AppHost.StartAsync(() => Xamarin.Essentials.Geolocation.DeviceLocation = null);
        await SignInAsync(host, "Stations");
        var page = await host.ShownAsync<StationsPage>();
        var map = host.Find<Xamarin.Forms.GoogleMaps.Map>("map");
        await AppHost.Until(() => map.Pins.Count == 5, "five station pins");

        // A first pin is kept so the test can tell new pins from old ones after the page is shown
        // again.
        var old = map.Pins[0];
        host.OpenShellItem("About");
        host.OpenShellItem("Stations");
        // The old pin gone and exactly five present means the pins were loaded again and replaced,
        // not added to the old ones.
        await AppHost.Until(() => !map.Pins.Contains(old) && map.Pins.Count == 5, "the five pins loaded again");
        // The view model's list must also hold five stations and not grow with each visit.
        Assert.Equal(5, ((DranoLia.ViewModels.Stations.StationsViewModel)page.BindingContext).StationList.Count);
    }

    [Fact]
    public async Task NearbyStationsSearchOpensTheMap()
    {
        await using var host = await AppHost.StartAsync();
        await GuestAsync(host, "nearbyButton");
        var page = await host.ShownAsync<NearbyPage>();
        var list = host.Find<ListView>("stationsListView");
        // From the default device location set in StartAsync, four stations are listed.
        await AppHost.Until(() => list.TemplatedItems.Count == 4, "four stations within 5 km");
        Assert.Equal(new[] { "Harbor Fuels Yankin", "Harbor Fuels Bahan", "Harbor Fuels Kamayut", "Harbor Fuels Hlaing" }, list.TemplatedItems.Select(cell => AppHost.Texts(cell).First()));
        Assert.Contains("4 stations found", AppHost.Texts(page));

        var search = AppHost.Descendants(page).OfType<SearchBar>().Single();
        // The list filters at once: the assertion right after setting Text does not wait.
        search.Text = "Kam";
        Assert.Equal(new[] { "Harbor Fuels Kamayut" }, list.TemplatedItems.Select(cell => AppHost.Texts(cell).First()));
        // Clearing the text restores all four stations.
        search.Text = "";
        Assert.Equal(4, list.TemplatedItems.Count);
        // Lowercase text must match too, since Single on the next line needs exactly one item
        // left.
        search.Text = "kam";

        list.NotifyItemTapped(list.ItemsSource.Cast<object>().Single());
        await host.ShownAsync<MapPinPopUpPage>();
        Assert.Equal("Harbor Fuels Kamayut", host.Find<Label>("StationName").Text);
        Assert.Equal("88 Insein Road, Kamayut, Yangon", host.Find<Label>("Address").Text);
        // A station with two numbers shows them joined by a comma, without spaces.
        Assert.Equal("01 555 0103,+95 1 555 0103", host.Find<Label>("Phone").Text);
        // The route button opens the external map at the station's coordinates, which the fake map
        // records.
        host.Click("RouteButton");
        Assert.Equal((16.8270, 96.1400), (Xamarin.Essentials.Map.OpenedLocations.Single().Latitude, Xamarin.Essentials.Map.OpenedLocations.Single().Longitude));
        // Closing this popup leads to the stations page with only that station's pin, centred on
        // it and tagged with its Station.
        await PopupClosedAsync(host);
        var stations = await host.ShownAsync<StationsPage>();
        var map = AppHost.Find<Xamarin.Forms.GoogleMaps.Map>(stations, "map");
        await AppHost.Until(() => map.Pins.Count == 1, "the place's pin");
        Assert.Equal((16.8270, 96.1400), (map.VisibleRegion.Center.Latitude, map.VisibleRegion.Center.Longitude));
        Assert.Equal("Harbor Fuels Kamayut", ((DranoLia.Models.Stations.Station)map.Pins.Single().Tag).Stationname);
    }

    [Fact]
    public async Task ContactUsSendsTheMessage()
    {
        await using var host = await AppHost.StartAsync();
        await SignInAsync(host, "Contact us");
        var page = await host.ShownAsync<MessagePage>();
        host.Find<Entry>("userName").Text = "Aung Min";
        // The first send uses an email the app rejects; the second adds a valid email but no
        // subject; each attempt shows its own warning.
        host.Find<Entry>("emailBox").Text = "aung.min@example";
        host.Find<Editor>("message").Text = "Is the Hlaing car wash open at night?";
        Send(host);
        Assert.Equal("Warning! Please Fill Your Email Correctly", await host.PopupMessageAsync());
        await PopupClosedAsync(host, "OK");
        host.Find<Entry>("emailBox").Text = "aung.min@example.info";
        Send(host);
        Assert.Equal("Warning! Please Fill Subject", await host.PopupMessageAsync());
        await PopupClosedAsync(host, "OK");
        // Neither rejected attempt reached the server.
        Assert.Empty(host.Store.Contacts);

        host.Find<Entry>("subject").Text = "Car wash hours";
        var send = AppHost.Descendants(page).OfType<Button>().Single(b => b.Text == "Send");
        // Both clicks happen while the store is locked; Single below then requires that the two
        // taps produced exactly one stored message.
        lock (host.Store)   // the server busy: a second tap while the message is sent
        {
            send.SendClicked();
            send.SendClicked();
        }
        Assert.Equal("Success Send Message successfully", await host.PopupMessageAsync());
        var sent = host.Store.Contacts.Single();
        // The stored message carries the signed-in member's id and the form's four values.
        Assert.Equal((1001, "Aung Min", "aung.min@example.info", "Car wash hours", "Is the Hlaing car wash open at night?"), (sent.MemberId, sent.Name, sent.Mail, sent.Subject, sent.Message));
        // After a successful send the form is cleared; the test waits for the name entry to become
        // empty.
        await AppHost.Until(() => AppHost.Find<Entry>(page, "userName").Text == "", "the form cleared");
    }

    [Fact]
    public async Task TermsAndConditionsShowTheServerHtml()
    {
        await using var host = await AppHost.StartAsync();
        await SignInAsync(host, "Terms and Conditions");
        var page = await host.ShownAsync<TermsAndConditions>();
        var web = AppHost.Descendants(page).OfType<WebView>().Single();
        await AppHost.Until(() => web.Source is HtmlWebViewSource, "the terms loaded");
        // The WebView gets the server's HTML unchanged as an HtmlWebViewSource.
        Assert.Equal(host.Store.Data.TermsHtml, ((HtmlWebViewSource)web.Source).Html);
        Assert.StartsWith("<html><body><h3>Harbor Fuels Members: terms and conditions</h3>", ((HtmlWebViewSource)web.Source).Html);
        // For a signed-in member, the afterRegister section is shown and beforeRegister is hidden.
        Assert.True(host.Find<StackLayout>("afterRegister").IsVisible);
        Assert.False(host.Find<StackLayout>("beforeRegister").IsVisible);
    }

    /// <summary>
    /// Clicks the only button labelled Send on the page now shown; it fails if there is none or
    /// several.
    /// </summary>
    static void Send(AppHost host) => AppHost.Descendants(host.Shown).OfType<Button>().Single(b => b.Text == "Send").SendClicked();

    // Signs in as the seeded card member (completing the profile when asked) and opens the shell item `title`.
    static async Task SignInAsync(AppHost host, string title)
    {
        await host.SignInByPhoneAsync("420000001", "card1234");
        // Sign-in ends either in the member shell or on the card register page, which asks for the
        // rest of the profile.
        await AppHost.Until(() => host.App.MainPage is MainPage or MemberCardRegisterPage, "signed in");
        if (host.App.MainPage is MemberCardRegisterPage)
        {
            host.Find<CheckBox>("OtherNumber").IsChecked = true;
            host.Find<Entry>("OtherNRCNumber").Text = "12/KAMAYA(N)123456";
            host.Find<Entry>("Name").Text = "Aung Min";
            host.Find<Entry>("Telephone").Text = "959420000001";
            host.Find<DatePicker>("DOBPicker").Date = new DateTime(1985, 4, 12);
            host.Find<Entry>("Address").Text = "1 Pyay Road";
            // The pickers fill from the server asynchronously, so each one is waited on before its
            // first entry is chosen.
            foreach (var name in new[] { "customerPicker", "regionPicker", "townshipPicker" })
            {
                var picker = host.Find<Picker>(name);
                await AppHost.Until(() => picker.Items.Count > 0, name + " filled");
                picker.SelectedIndex = 0;
            }
            host.Click("saveButton");
            await AppHost.Until(() => host.App.MainPage is MainPage, "profile completed");
            // Saving shows a popup in the shell, which is closed with OK before the flyout item is
            // opened.
            await PopupClosedAsync(host, "OK");
        }
        host.OpenShellItem(title);
    }

    /// <summary>
    /// One string per row: the cell's non-empty labels joined by spaces.
    /// </summary>
    static string[] Prices(ListView list) => list.TemplatedItems.Select(cell => string.Join(" ", AppHost.Texts(cell))).ToArray();

    /// <summary>
    /// Clicks the only popup button with that text, "Close" by default, and waits until the popup
    /// stack is empty.
    /// </summary>
    static async Task PopupClosedAsync(AppHost host, string button = "Close")
    {
        AppHost.Descendants(host.Shown).OfType<Button>().Single(b => b.Text == button).SendClicked();
        await AppHost.Until(() => Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Count == 0, "popup closed");
    }

    /// <summary>
    /// Skipping on Welcome enters Home as a guest, without signing in, and the named Home button is
    /// then clicked.
    /// </summary>
    static async Task GuestAsync(AppHost host, string button)
    {
        await host.ShownAsync<WelcomePage>();
        host.Tap(host.Find<Label>("skipLabel"));
        await host.ShownAsync<HomePage>();
        host.Click(button);
    }
}
