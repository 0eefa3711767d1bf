/*
 * Tests the gift, redemption and history pages for a seeded card member who starts with 80 stars.
 * SignInAsync gets a token, completes the profile through the API, collects any vouchers given,
 * signs in through the pages, and returns an HttpClient that tests use for RedeemAsync calls made
 * before opening a page. Each test opens a shell item and taps gifts by setting the collection's
 * SelectedItem. It then follows the Confirm, Success or Redeem popups and checks balances, the
 * pending list and the date-filtered histories. Star values follow simple sums: 80 plus 200 from
 * Voucher200 gives 280, and redeeming 120 from that leaves 160.
 */
using System.Net.Http.Json;
using DranoLia.Models.OpportunityList;
using DranoLia.Views.Main;
using DranoLia.Views.Main.MessagePopup;
using DranoLia.Views.MemberDashboard;
using DranoLia.Views.OpportunityList;
using DranoLia.Views.OpportunityList.Confirm;
using DranoLia.Views.OpportunityList.Pending;
using DranoLia.Views.OpportunityList.Pending.EditPending;
using DranoLia.Views.OpportunityList.Redeem;
using DranoLia.Views.OpportunityList.Success;
using DranoLia.Views.RedeemHistory;
using DranoLia.Views.TransactionHistory;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;
using Xunit;

namespace DranoLia.Tests;

public class RewardsTests
{
    // the seeded card member (80 stars, profile to complete); vouchers of 200 and 100 stars (and one of 50)
    const string Phone = "959420000001", Password = "card1234", Voucher200 = "5555666677778888", Voucher100 = "4444555566667777";

    /// <summary>
    /// Voucher200 raises the balance to 280. One gift loses its icon, and the list must still show
    /// all four gifts in order, along with the "120 Stars" cost text.
    /// </summary>
    [Fact]
    public async Task OpportunityListShowsTheStarBalanceAndTheGifts()
    {
        await using var host = await AppHost.StartAsync();
        using var http = await SignInAsync(host, Voucher200);
        // The icon is cleared before the page opens, so the first load already sees a gift with no
        // icon.
        host.Store.Data.Gifts[1].Icon = null;   // a gift without an icon
        var page = await OpenAsync<OpportunityPage>(host, "Opportunity List");

        // The failure message includes the label's current text to help diagnose a wrong balance.
        await AppHost.Until(() => Text(page, "starLabel") == "280", "280 stars shown, not " + Text(page, "starLabel"));
        await AppHost.Until(() => GiftNames(page).Count == 4, "four gifts listed");
        Assert.Equal(new[] { "Free car wash", "Coffee at the station shop", "Engine oil 1 litre", "10 litres of Octane 95" }, GiftNames(page));
        Assert.Contains("120 Stars", AppHost.Texts(Gifts(page)));
    }

    [Fact]
    public async Task OpportunityListOpenedOfflineComesBackOnline()
    {
        await using var host = await AppHost.StartAsync();
        using var http = await SignInAsync(host);
        // With no network access, opening the list shows only the connection popup.
        Xamarin.Essentials.Connectivity.NetworkAccess = Xamarin.Essentials.NetworkAccess.None;
        host.OpenShellItem("Opportunity List");
        Assert.Contains("There is no internet connection", await host.PopupMessageAsync());
        // More than one popup may be stacked, so all of them are closed before the test goes on.
        while (host.Shown is MessagePopup)
            host.Click("closeButton");
        Xamarin.Essentials.Connectivity.NetworkAccess = Xamarin.Essentials.NetworkAccess.Internet;
        // The test goes to Member first so that opening the list again triggers a fresh load with
        // the network back.
        host.OpenShellItem("Member");
        var page = await OpenAsync<OpportunityPage>(host, "Opportunity List");
        await AppHost.Until(() => GiftNames(page).Count == 4, "the gifts listed");
    }

    /// <summary>
    /// With 80 stars, the 50-star car wash is redeemed right away, leaving 30. A second car wash is
    /// refused with the server's message giving both numbers.
    /// </summary>
    [Fact]
    public async Task RedeemAnInstantGiftThenOneCostingMoreThanTheBalanceIsRefused()
    {
        await using var host = await AppHost.StartAsync();
        using var http = await SignInAsync(host);
        var page = await OpenAsync<OpportunityPage>(host, "Opportunity List");
        await AppHost.Until(() => Text(page, "starLabel") == "80" && GiftNames(page).Count == 4, "80 stars and the gifts");

        var confirm = await TapGiftAsync(host, page, "Free car wash");
        Assert.Equal("Redeemed with 50 Stars", Text(confirm, "confirmLabel"));
        // The valid period runs from today to one month later, in the current culture's long-month
        // format.
        Assert.Equal("Valid from " + DateTime.Now.ToString("dd MMMM yyyy") + " to " + DateTime.Now.AddMonths(1).ToString("dd MMMM yyyy"), Text(confirm, "dateLabel"));
        Button(confirm, "Confirm").SendClicked();
        var success = await host.ShownAsync<SuccessPopup>();
        Assert.Equal("Free car wash", Text(success, "giftLabel"));
        Button(success, "OK").SendClicked();
        await host.ShownAsync<OpportunityPage>();
        await AppHost.Until(() => Text(page, "starLabel") == "30", "30 stars left, not " + Text(page, "starLabel"));

        // The gifts are reloaded after a redemption, and TapGiftAsync reads ItemsSource, so the
        // test waits for the four gifts again.
        await AppHost.Until(() => GiftNames(page).Count == 4, "the gifts reloaded");
        Button(await TapGiftAsync(host, page, "Free car wash"), "Confirm").SendClicked();
        await host.ShownAsync<MessagePopup>();
        Assert.Contains("Not enough stars: Free car wash needs 50 stars and you have 30.", await host.PopupMessageAsync());
    }

    /// <summary>
    /// With 280 stars, engine oil costs 120 and opens the car-number popup. Holding the store lock
    /// keeps the server busy while Redeem is tapped twice.
    /// </summary>
    [Fact]
    public async Task RedeemAGiftWithACarNumberPutsItInThePendingList()
    {
        await using var host = await AppHost.StartAsync();
        using var http = await SignInAsync(host, Voucher200);
        var page = await OpenAsync<OpportunityPage>(host, "Opportunity List");
        await AppHost.Until(() => Text(page, "starLabel") == "280" && GiftNames(page).Count == 4, "280 stars and the gifts");

        var confirm = await TapGiftAsync(host, page, "Engine oil 1 litre");
        Assert.Equal("Redeemed with 120 Stars", Text(confirm, "confirmLabel"));
        Button(confirm, "Confirm").SendClicked();
        var redeem = await host.ShownAsync<RedeemPopup>();
        Assert.Equal(("280", "Engine oil 1 litre"), (Text(redeem, "starLabel"), Text(redeem, "giftLabel")));
        AppHost.Find<Entry>(redeem, "firstEntry").Text = "12A";
        AppHost.Find<Entry>(redeem, "secondEntry").Text = "34 56";
        lock (host.Store)   // the server busy: a second tap while the first is saved
        {
            Button(redeem, "Redeem").SendClicked();
            Button(redeem, "Redeem").SendClicked();
        }
        var success = await host.ShownAsync<SuccessPopup>();
        Assert.Equal("Engine oil 1 litre", Text(success, "giftLabel"));
        Button(success, "OK").SendClicked();
        // 280 - 120 = 160 proves only one redemption was saved; two saves would have left 40.
        await AppHost.Until(() => Text(page, "starLabel") == "160", "160 stars left");

        var (_, list) = await OpenPendingAsync(host, page);
        // The pending row holds the gift, its cost, today's date as dd MMM yyyy and the car
        // number. The car number is the two entries joined with "/" and with the space in "34 56"
        // removed.
        Assert.Equal(new[] { "Engine oil 1 litre", "120 Stars", DateTime.Now.ToString("dd MMM yyyy"), "12A/3456" }, Rows(list).Single());
    }

    /// <summary>
    /// A car-number gift needs a number first, which triggers an alert. Then the 300-star gift is
    /// refused against 80 stars, and closing the refusal returns to the same popup.
    /// </summary>
    [Fact]
    public async Task RedeemWithACarNumberAsksForItThenRefusesAGiftBeyondTheBalance()
    {
        await using var host = await AppHost.StartAsync();
        using var http = await SignInAsync(host);
        var page = await OpenAsync<OpportunityPage>(host, "Opportunity List");
        await AppHost.Until(() => Text(page, "starLabel") == "80" && GiftNames(page).Count == 4, "80 stars and the gifts");

        Button(await TapGiftAsync(host, page, "10 litres of Octane 95"), "Confirm").SendClicked();
        var redeem = await host.ShownAsync<RedeemPopup>();
        Button(redeem, "Redeem").SendClicked();
        // The missing-number alert is recorded in Page.Dialogs, and no popup page is pushed.
        Assert.Contains("Sorry: Please Fill Car Number", Page.Dialogs);
        AppHost.Find<Entry>(redeem, "firstEntry").Text = "12A";
        AppHost.Find<Entry>(redeem, "secondEntry").Text = "3456";
        Button(redeem, "Redeem").SendClicked();
        await host.ShownAsync<MessagePopup>();
        Assert.Contains("Not enough stars: 10 litres of Octane 95 needs 300 stars and you have 80.", await host.PopupMessageAsync());
        host.Click("closeButton");
        Assert.Same(redeem, await host.ShownAsync<RedeemPopup>());
    }

    [Fact]
    public async Task PendingRedemptionsListAndEditTheCarNumber()
    {
        await using var host = await AppHost.StartAsync();
        // Three vouchers are collected so that both gift 3 and gift 4 can be redeemed through the
        // API with distinct car numbers.
        using var http = await SignInAsync(host, Voucher200, Voucher100, "3333444455556666");
        await RedeemAsync(http, 3, "5B/1111");
        await RedeemAsync(http, 4, "7C/2222");
        var page = await OpenAsync<OpportunityPage>(host, "Opportunity List");
        await AppHost.Until(() => AppHost.Texts(PendingLink(page)).SequenceEqual(new[] { "Pending redemptions", "2" }), "two pending redemptions counted");

        var (pending, list) = await OpenPendingAsync(host, page);
        // Gift 4, redeemed second, appears first, so row 1 is gift 3 (engine oil, 5B/1111).
        Assert.Equal(new[] { "10 litres of Octane 95", "Engine oil 1 litre" }, Rows(list).Select(r => r[0]));
        list.NotifyItemTapped(((System.Collections.IList)list.ItemsSource)[0]);
        // Opening an item and leaving it must make the pending list load again, still with both
        // rows.
        host.Tap(AppHost.Descendants(await host.ShownAsync<EditPendingPage>()).OfType<Label>().First(l => l.Text == "Back"));   // opened and left
        await host.ShownAsync<PendingPage>();
        await AppHost.Until(() => Rows(list).Count == 2, "the pending list reloaded");
        list.NotifyItemTapped(((System.Collections.IList)list.ItemsSource)[1]);
        var edit = await host.ShownAsync<EditPendingPage>();
        Assert.Equal(("Engine oil 1 litre", "5B/1111"), (Text(edit, "giftLabel"), AppHost.Find<Entry>(edit, "carNoEntry").Text));
        // The space typed after the slash is removed on save, so the list shows "9D/4444".
        AppHost.Find<Entry>(edit, "carNoEntry").Text = "9D/ 4444";
        Button(edit, "Update").SendClicked();
        await host.ShownAsync<MessagePopup>();
        Assert.Contains("Success", await host.PopupMessageAsync());
        await AppHost.Until(() => Rows(list).Select(r => r[3]).SequenceEqual(new[] { "7C/2222", "9D/4444" }), "the new car number listed");
        host.Click("closeButton");
        // The success popup sits over the pending page, and closing it returns to that same
        // instance.
        Assert.Same(pending, await host.ShownAsync<PendingPage>());
    }

    [Fact]
    public async Task UpdatingAPendingRedemptionWithoutACarNumberFails()
    {
        await using var host = await AppHost.StartAsync();
        using var http = await SignInAsync(host, Voucher200);
        await RedeemAsync(http, 3, "5B/1111");
        var (_, list) = await OpenPendingAsync(host, await OpenAsync<OpportunityPage>(host, "Opportunity List"));
        list.NotifyItemTapped(((System.Collections.IList)list.ItemsSource)[0]);
        var edit = await host.ShownAsync<EditPendingPage>();
        AppHost.Find<Entry>(edit, "carNoEntry").Text = " ";
        Button(edit, "Update").SendClicked();
        // The popup's two labels both read "Fail!". The edit page stays open and the listed car
        // number is unchanged.
        Assert.Equal("Fail! Fail!", string.Join(" ", AppHost.Texts(await host.ShownAsync<MessagePopup>())));
        host.Click("closeButton");
        Assert.Same(edit, await host.ShownAsync<EditPendingPage>());
        Assert.Equal("5B/1111", Rows(list).Single()[3]);
    }

    [Fact]
    public async Task RedemptionHistoryByDate()
    {
        await using var host = await AppHost.StartAsync();
        using var http = await SignInAsync(host, Voucher200);
        await RedeemAsync(http, 2, "");
        await RedeemAsync(http, 3, "5B/1111");
        var page = await OpenAsync<OpportunityPage>(host, "Redeem History");
        // The history view is found inside the page opened by its shell title, not shown as a page
        // of its own.
        var history = Descendant<RedeemPage>(page);

        var list = Descendant<ListView>(history);
        await AppHost.Until(() => list.IsVisible && Rows(list).Count == 2, "today's two redemptions");
        // The later redemption is listed first. Column 2 holds the cost.
        Assert.Equal(new[] { "Engine oil 1 litre", "Coffee at the station shop" }, Rows(list).Select(r => r[0]));
        Assert.Equal("120 Stars", Rows(list)[0][2]);
        // Yesterday has no redemptions, so the list hides and the empty-state label shows.
        Descendant<DatePicker>(history).Date = DateTime.Today.AddDays(-1);
        var empty = AppHost.Descendants(history).OfType<Label>().Single(l => l.Text == "No redemption on this date.");
        await AppHost.Until(() => empty.IsVisible && !list.IsVisible, "the empty state");
    }

    [Fact]
    public async Task TransactionHistoryByDate()
    {
        await using var host = await AppHost.StartAsync();
        using var http = await SignInAsync(host, Voucher200);
        await RedeemAsync(http, 2, "");
        var page = await OpenAsync<TransactionPage>(host, "Transaction History");

        var list = Descendant<ListView>(page);
        await AppHost.Until(() => list.IsVisible && Rows(list).Count == 2, "today's collection and redemption");
        // Empty labels are dropped before comparing, so the redemption row is checked only by its
        // non-blank texts: kind, gift and cost.
        Assert.Equal(new[] { "Redeem", "Coffee at the station shop", "20 Stars" }, Rows(list)[0].Where(t => t != "").Take(3));
        // The collection row names the voucher code. Its 200-star amount may be in any column.
        Assert.Equal(new[] { "Collect", "Voucher " + Voucher200 }, Rows(list)[1].Take(2));
        Assert.Contains("200 Stars", Rows(list)[1]);
        Descendant<DatePicker>(page).Date = DateTime.Today.AddDays(-1);
        var empty = AppHost.Descendants(page).OfType<Label>().Single(l => l.Text == "No transaction on this date.");
        await AppHost.Until(() => empty.IsVisible && !list.IsVisible, "the empty state");
    }

    // ---- helpers ----

    static string Text(Element root, string name) => AppHost.Find<Label>(root, name).Text;

    /// <summary>
    /// Single throws if no Button, or more than one, under root has the text.
    /// </summary>
    static Button Button(Element root, string text) => AppHost.Descendants(root).OfType<Button>().Single(b => b.Text == text);

    /// <summary>
    /// Requires exactly one descendant of type T, so it fails if a page gains a second control of
    /// that type.
    /// </summary>
    static T Descendant<T>(Element root) => AppHost.Descendants(root).OfType<T>().Single();

    static CollectionView Gifts(OpportunityPage page) => Descendant<CollectionView>(page);

    /// <summary>
    /// A null ItemsSource counts as empty, so Until can poll before the gifts arrive without
    /// throwing.
    /// </summary>
    static List<string> GiftNames(OpportunityPage page) => ((IEnumerable<object>)Gifts(page).ItemsSource ?? []).Cast<Opportunitygift>().Select(g => g.Gift).ToList();

    /// <summary>
    /// Each row is the text of every Label in one cell, in tree order, with null turned into "" so
    /// index positions stay fixed.
    /// </summary>
    static List<string[]> Rows(ListView list) => list.TemplatedItems.Select(cell => AppHost.Descendants(((ViewCell)cell).View).OfType<Label>().Select(l => l.Text ?? "").ToArray()).ToList();

    static async Task<ConfirmPopup> TapGiftAsync(AppHost host, OpportunityPage page, string name)
    {
        var gifts = Gifts(page);
        // Setting SelectedItem stands in for a tap. The gift name must match exactly one item.
        gifts.SelectedItem = ((IEnumerable<object>)gifts.ItemsSource).Cast<Opportunitygift>().Single(g => g.Gift == name);
        return await host.ShownAsync<ConfirmPopup>();
    }

    /// <summary>
    /// The link is the only StackLayout that has a gesture recognizer and contains the "Pending
    /// redemptions" text. Its texts also include the count.
    /// </summary>
    static StackLayout PendingLink(OpportunityPage page) =>
        AppHost.Descendants(page).OfType<StackLayout>().Single(s => s.GestureRecognizers.Count > 0 && AppHost.Texts(s).Contains("Pending redemptions"));

    static async Task<(PendingPage, ListView)> OpenPendingAsync(AppHost host, OpportunityPage page)
    {
        host.Tap(PendingLink(page));
        var pending = await host.ShownAsync<PendingPage>();
        var list = AppHost.Find<ListView>(pending, "historyListView");
        // Returns only after the list is visible and has at least one row, so callers can read
        // Rows straight away.
        await AppHost.Until(() => list.IsVisible && list.TemplatedItems.Count > 0, "the pending list");
        return (pending, list);
    }

    static async Task<T> OpenAsync<T>(AppHost host, string title) where T : Page
    {
        host.OpenShellItem(title);
        return await host.ShownAsync<T>();
    }

    static async Task RedeemAsync(HttpClient http, long gift, string carNo)
    {
        // The relative path resolves against the client's base address, which ends in "/api/".
        var answer = JObject.Parse(await (await http.PostAsJsonAsync("mobile/History/SaveRedeem", new { opportunityID = gift, carNo })).Content.ReadAsStringAsync());
        Assert.Equal(1, (int)answer["status"]);
    }

    // The seeded card member: profile completed and vouchers collected through the server's endpoints,
    // then signed in through the pages (Welcome -> Sign in -> phone -> LoginPage) to the dashboard.
    // Returns a client signed in as the member, for redemptions made beforehand.
    static async Task<HttpClient> SignInAsync(AppHost host, params string[] vouchers)
    {
        var http = new HttpClient { BaseAddress = new Uri(host.Server.Urls.First() + "/api/") };
        // Signs in with the full phone number. The access token is read from the member object.
        var token = JObject.Parse(await (await http.PostAsJsonAsync("token", new { username = Phone, password = Password })).Content.ReadAsStringAsync());
        http.DefaultRequestHeaders.Authorization = new("Bearer", (string)token["member"]["access_token"]);
        // Completes the seeded member's profile. Its response isn't checked.
        await http.PostAsJsonAsync("mobile/MemberRegister/SaveMemberCardUser", new
        {
            LoginName = "Aung Min", NRC = "12/KAMAYA(N)123456", nrctype = 1, date_of_birth = "1985-04-12", address = "3 Inya Road", customer_type = 1, divisionid = 1, townshipid = 101,
        });
        foreach (var voucher in vouchers)
            Assert.Contains("\"status\":1", await (await http.PostAsJsonAsync("mobile/MemberRegister/CheckRedeemCode", new { Redeemcode = voucher })).Content.ReadAsStringAsync());
        await host.SignInByPhoneAsync(Phone.Substring(3), Password);
        await host.ShownAsync<MemberPage>();
        // The caller owns the client and disposes it with using var.
        return http;
    }
}
