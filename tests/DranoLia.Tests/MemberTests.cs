/*
 * Runs the member pages end to end on an in-process AppHost, with a fresh host in each test. Each
 * test registers a new member straight through the host server's API and then signs in through the
 * pages. SignInNewMemberAsync can also replay extra server calls, such as voucher or gift
 * redemptions, with the member's bearer token before the sign-in, so the dashboard opens with that
 * state in place. Values that load asynchronously are awaited with AppHost.Until polling, and
 * plain Asserts come only after a waited value shows the page has loaded. Helpers find controls by
 * name or visible text and fire clicks, taps and item selections the way a user would.
 */
using System.Globalization;
using System.Net.Http.Json;
using DranoLia.Models.Notification;
using DranoLia.Models.Register;
using DranoLia.Views.Main;
using DranoLia.Views.MemberDashboard;
using DranoLia.Views.MemberDashboard.CollectStar;
using DranoLia.Views.MemberDashboard.Profile;
using DranoLia.Views.MemberDashboard.QRScanner;
using DranoLia.Views.MemberDashboard.QR_or_Voucher;
using DranoLia.Views.MemberDashboard.StarCollectedMessage;
using DranoLia.Views.Notification;
using DranoLia.Views.Notification.NotiDetail;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;
using Xunit;
using ZXing.Net.Mobile.Forms;

namespace DranoLia.Tests;

public class MemberTests
{
    /// <summary>
    /// Every test registers its member with these three values. The page sign-in gets Phone with
    /// its first three digits removed.
    /// </summary>
    const string Phone = "959420000777", Password = "pass1234", Name = "Thandar Win";

    /// <summary>
    /// One voucher is seeded, and it gives 20 stars. Issue and expiry labels use MM/yy, with expiry
    /// five years after today. The expiry remark names a date twelve months ahead. The seeded
    /// voucher also leaves one unread notification.
    /// </summary>
    [Fact]
    public async Task DashboardShowsTheCardStarsExpiryRemarkAndNotificationCount()
    {
        await using var host = await AppHost.StartAsync();
        var page = await SignInNewMemberAsync(host, Voucher("1111222233334444"));

        // Waiting for the star count first means the profile fields are loaded by the time the
        // direct Asserts below run.
        await AppHost.Until(() => Text(page, "starLabel") == "20", "20 stars shown");
        var today = DateTime.Now.Date;
        Assert.Equal(Name, Text(page, "userName"));
        Assert.Equal("9501000000001002", Text(page, "cardNumber"));
        Assert.Equal("Member Since " + today.ToString("yyyy MMMM"), Text(page, "memberDateLabel"));
        Assert.Equal(today.ToString("MM/yy"), Text(page, "issueDateLabel"));
        Assert.Equal(today.AddYears(5).ToString("MM/yy"), Text(page, "expiryDateLabel"));
        // The remark date is formatted with the invariant culture, so the month abbreviation
        // doesn't depend on the machine's locale.
        var remark = "20 stars will expire on " + today.AddMonths(12).ToString("dd MMM yyyy", CultureInfo.InvariantCulture);
        await AppHost.Until(() => AppHost.Texts(page).Contains(remark), "the point-expiry remark");
        // The badge counts only if it holds the number and its "count" container is also visible.
        await AppHost.Until(() => Text(page, "noticount") == "1" && AppHost.Find<StackLayout>(page, "count").IsVisible, "one unread notification");
        // The flyout header repeats the member's name and card number outside the dashboard.
        var header = AppHost.Texts((Element)((MainPage)host.App.MainPage).FlyoutHeader).ToList();
        Assert.Contains(Name, header);
        Assert.Contains("9501000000001002", header);
    }

    /// <summary>
    /// Covers both name-validation messages, a gallery photo pick, a region and township change,
    /// the saved values in the server store, the dashboard refresh, and a reopened profile that
    /// shows the persisted data.
    /// </summary>
    [Fact]
    public async Task ProfileShowsTheMemberAndSavesAnEditWithAPhoto()
    {
        await using var host = await AppHost.StartAsync();
        var dashboard = await SignInNewMemberAsync(host);
        host.Tap((View)((MainPage)host.App.MainPage).FlyoutHeader);
        var page = await host.ShownAsync<ProfilePage>();
        Entry name = AppHost.Find<Entry>(page, "nameLabel"), address = AppHost.Find<Entry>(page, "addressLabel");
        Picker region = AppHost.Find<Picker>(page, "regionPicker"), township = AppHost.Find<Picker>(page, "townshipPicker");
        // Registration sent division 1 and township 102, and the pickers should show them as
        // Yangon and Bahan.
        await AppHost.Until(() => name.Text == Name && address.Text == "5 Pyay Road" && (region.SelectedItem as State)?.Division_Name == "Yangon"
            && (township.SelectedItem as Township)?.Township_Name == "Bahan", "the member's profile shown");
        var update = AppHost.Descendants(page).OfType<Button>().Single(b => b.Text == "Update");

        // An empty name and a whitespace-only name are rejected with different messages, so each
        // gets its own check.
        name.Text = "";
        update.SendClicked();
        Assert.Contains("Please fill your name!", await host.PopupMessageAsync());
        // Closing the popup must return to the same ProfilePage, still holding the edits.
        host.Click("closeButton");
        await host.ShownAsync<ProfilePage>();
        // The NRC is shown only in masked form, never as the full registered value.
        Assert.Contains("12/*************", AppHost.Texts(page));
        name.Text = "   ";
        update.SendClicked();
        Assert.Contains("Please enter your name", await host.PopupMessageAsync());
        host.Click("closeButton");
        await host.ShownAsync<ProfilePage>();

        // The image file gets a unique temp name so parallel runs don't collide. It is deleted
        // once the checks pass.
        var photo = Path.Combine(Path.GetTempPath(), "photo-" + Guid.NewGuid() + ".png");
        byte[] bytes = { 0x89, 0x50, 0x4E, 0x47, 1, 2, 3, 4 };
        File.WriteAllBytes(photo, bytes);
        // Both queues must be filled before the tap: the media plugin returns the queued path, and
        // the action sheet is answered with the gallery option.
        Plugin.Media.CrossMedia.QueuedPhotoPaths.Enqueue(photo);
        Page.DialogAnswers.Enqueue("Pick a Photo from Gallery");
        host.Tap(AppHost.Descendants(page).OfType<Label>().Single(l => l.Text == "Change photo"));
        // A StreamImageSource on the profile image shows that the picked file was read in.
        await AppHost.Until(() => AppHost.Find<Image>(page, "profile").Source is StreamImageSource, "the picked photo shown");
        name.Text = "Thandar Win Aung";
        address.Text = "9 Inya Road";
        // Townships reload after a region change, so the test waits for Mandalay's list before
        // picking its first entry.
        region.SelectedIndex = 1;
        await AppHost.Until(() => township.Items.Contains("Chanayethazan"), "Mandalay's townships");
        township.SelectedIndex = 0;
        update.SendClicked();
        Assert.Contains("Updated Your Profile", await host.PopupMessageAsync());

        var member = host.Store.Members.Single(m => m.Phone == Phone);
        // The changed region and township reach the store as division 2 and township 201.
        Assert.Equal(("Thandar Win Aung", "9 Inya Road", 2, 201), (member.Name, member.Address, member.DivisionId, member.TownshipId));
        Assert.Equal(bytes, host.Store.Photos[member.Photo]);
        await AppHost.Until(() => Text(dashboard, "userName") == "Thandar Win Aung", "the dashboard refreshed");
        // Bytes returns null for any non-stream source, so the comparison stays false until the
        // dashboard shows the uploaded photo.
        await AppHost.Until(() => Bytes(AppHost.Find<FFImageLoading.Forms.CachedImage>(dashboard, "profileImage").Source)?.SequenceEqual(bytes) == true, "the photo on the dashboard");
        File.Delete(photo);

        // The test closes the popup, goes back and reopens the profile, so the last check reads
        // values that were reloaded, not the fields just edited.
        host.Click("closeButton");
        host.Tap(Back(page));
        await host.ShownAsync<MemberPage>();
        host.Tap((View)((MainPage)host.App.MainPage).FlyoutHeader);
        page = await host.ShownAsync<ProfilePage>();
        await AppHost.Until(() => AppHost.Find<Entry>(page, "nameLabel").Text == "Thandar Win Aung" && Bytes(AppHost.Find<Image>(page, "profile").Source)?.SequenceEqual(bytes) == true
            && (AppHost.Find<Picker>(page, "townshipPicker").SelectedItem as Township)?.Township_Name == "Chanayethazan", "the saved profile and photo shown");
    }

    /// <summary>
    /// A fourth box with three digits shows a warning and no result page. Fixing it collects 20
    /// stars. Entering the same code again is refused as already used.
    /// </summary>
    [Fact]
    public async Task CollectStarsByVoucherCode()
    {
        await using var host = await AppHost.StartAsync();
        await SignInNewMemberAsync(host);
        Assert.Null(await CollectByCodeAsync(host, "1111", "2222", "3333", "444"));
        Assert.True(host.Find<Label>("warnLbl").IsVisible);
        // The page stays on CollectStarPage after the warning, so only box4 needs fixing before
        // collecting again.
        host.Find<Entry>("box4").Text = "4444";
        host.Click("BtnLbl");
        var result = await host.ShownAsync<StarCollectedMessagePage>();
        Assert.Equal("Congratulations !", Text(result, "MessageStatus"));
        Click(host, "OK");
        var dashboard = await host.ShownAsync<MemberPage>();
        await AppHost.Until(() => Text(dashboard, "starLabel") == "20", "20 stars on the dashboard");

        result = await CollectByCodeAsync(host, "1111", "2222", "3333", "4444");
        Assert.Equal("Sorry !", Text(result, "MessageStatus"));
        Assert.Equal("This code has already been used", Text(result, "lblMessage"));
    }

    /// <summary>
    /// The scanned text contains spaces between the four groups. This second voucher brings the
    /// balance to 30 stars.
    /// </summary>
    [Fact]
    public async Task CollectStarsByQrScan()
    {
        await using var host = await AppHost.StartAsync();
        await SignInNewMemberAsync(host);
        Click(host, "Collect Stars (QR / Voucher)");
        await host.ShownAsync<QR_Read_Page>();
        Click(host, "Scan QR Code");
        await host.ShownAsync<ScannerPage>();
        // RaiseScanResult must return true, which shows the scanner view accepted the fake result.
        Assert.True(host.Find<ZXingScannerView>("scanner").RaiseScanResult(new ZXing.Result("2222 3333 4444 5555", null, null, ZXing.BarcodeFormat.QR_CODE)));
        var result = await host.ShownAsync<StarCollectedMessagePage>();
        Assert.Equal("Congratulations !", Text(result, "MessageStatus"));
        Click(host, "OK");
        var dashboard = await host.ShownAsync<MemberPage>();
        await AppHost.Until(() => Text(dashboard, "starLabel") == "30", "30 stars on the dashboard");
    }

    [Fact]
    public async Task NotificationsListDetailAndCount()
    {
        await using var host = await AppHost.StartAsync();
        var dashboard = await SignInNewMemberAsync(host, Voucher("4444555566667777"), ("mobile/History/SaveRedeem", new { opportunityID = 1, carNo = "" }));
        await AppHost.Until(() => Text(dashboard, "noticount") == "2", "two unread notifications");
        host.Tap(host.Find<StackLayout>("notibox"));
        var list = await host.ShownAsync<NotiPage>();
        var view = host.Find<ListView>("notiListView");
        await AppHost.Until(() => view.TemplatedItems.Count == 2, "two notifications listed");
        // Titles are sorted before comparing, so the list's own order doesn't matter.
        Assert.Equal(new[] { "Gift redeemed", "Stars collected" }, view.TemplatedItems.Select(cell => AppHost.Texts(cell).First()).Order());

        var notice = host.Store.Notices.Single(n => n.Title == "Stars collected");
        notice.Image = null;   // a notification without a picture
        view.NotifyItemTapped(((IEnumerable<Noti>)view.ItemsSource).Single(n => n.Title == "Stars collected"));
        var detail = await host.ShownAsync<NotiDetailPage>();
        await AppHost.Until(() => AppHost.Texts(detail).Contains("Stars collected"), "the detail's title");
        Assert.Contains("You collected 100 stars at Harbor Fuels Hlaing. You now have 100 stars.", AppHost.Texts(detail));
        var pictures = AppHost.Find<CarouselView>(detail, "Carousel");
        await AppHost.Until(() => pictures.ItemsSource.Cast<object>().Count() == 1, "one picture frame");

        notice.Title = "Stars collected at Hlaing";   // the detail, shown again after the profile, is loaded again
        host.Tap((View)((MainPage)host.App.MainPage).FlyoutHeader);
        await host.ShownAsync<ProfilePage>();
        // The back press pops the profile and shows the detail again, which must then reload from
        // the store.
        host.App.MainPage.SendBackButtonPressed();
        await AppHost.Until(() => AppHost.Texts(detail).Contains("Stars collected at Hlaing") && pictures.ItemsSource.Cast<object>().Count() == 1, "the new title, one picture frame");
        host.Tap(Back(detail));
        await host.ShownAsync<NotiPage>();
        host.Tap(Back(list));
        await host.ShownAsync<MemberPage>();
        await AppHost.Until(() => Text(dashboard, "noticount") == "1", "one unread notification left");
    }

    /// <summary>
    /// Builds a seed call for SignInNewMemberAsync that redeems the given voucher code.
    /// </summary>
    static (string, object) Voucher(string code) => ("mobile/MemberRegister/CheckRedeemCode", new { Redeemcode = code });

    /// <summary>
    /// Pages use a Label with the text "Back" as their back control. The first match is taken.
    /// </summary>
    static Label Back(Page page) => AppHost.Descendants(page).OfType<Label>().First(l => l.Text == "Back");

    /// <summary>
    /// Works only on the page shown now. Single throws if no Button, or more than one, has the
    /// text.
    /// </summary>
    static void Click(AppHost host, string text) => AppHost.Descendants(host.Shown).OfType<Button>().Single(b => b.Text == text).SendClicked();

    // Collect stars -> Enter Voucher Code -> the four boxes -> Collect: the result page (none for a short code)
    static async Task<StarCollectedMessagePage> CollectByCodeAsync(AppHost host, params string[] parts)
    {
        Click(host, "Collect Stars (QR / Voucher)");
        await host.ShownAsync<QR_Read_Page>();
        Click(host, "Enter Voucher Code");
        await host.ShownAsync<CollectStarPage>();
        // parts must have at least four entries, one for each of box1 to box4.
        for (int i = 0; i < 4; i++)
            host.Find<Entry>("box" + (i + 1)).Text = parts[i];
        host.Click("BtnLbl");
        // A last part shorter than four characters leaves the page on its warning, so the helper
        // returns null instead of waiting for a result page.
        return parts[3].Length < 4 ? null : await host.ShownAsync<StarCollectedMessagePage>();
    }

    /// <summary>
    /// Reads an image's bytes so tests can compare a shown photo with the uploaded file.
    /// </summary>
    static byte[] Bytes(ImageSource source)
    {
        if (source is not StreamImageSource stream)
            return null;
        using var memory = new MemoryStream();
        // Blocks on the stream task, which is fine here because the caller polls synchronously
        // inside Until.
        stream.Stream(CancellationToken.None).Result.CopyTo(memory);
        return memory.ToArray();
    }

    static string Text(Element root, string name) => AppHost.Find<Label>(root, name).Text;

    // A member registered through the server's own endpoints (SMS code, register; then the calls given,
    // with the member's token), then signed in through the pages as a user does: Welcome -> Sign in -> phone -> LoginPage.
    static async Task<MemberPage> SignInNewMemberAsync(AppHost host, params (string Path, object Body)[] calls)
    {
        var api = host.Server.Urls.First() + "/api/";
        using var http = new HttpClient();
        // The SMS request must come first so that host.Otp can return a code for the registration
        // that follows.
        await http.PostAsJsonAsync(api + "mobile/MemberRegister/SendVerificationSMS", new { PhoneNo = Phone });
        var answer = JObject.Parse(await (await http.PostAsJsonAsync(api + "mobile/MemberRegister/SaveMemberList", new
        {
            LoginName = Name, password = Password, phone = Phone, NRC = "12/BAHANA(N)654521", nrctype = 1, date_of_birth = "1990-05-20",
            address = "5 Pyay Road", customer_type = 1, divisionid = 1, townshipid = 102, otpcode = host.Otp(Phone),
        })).Content.ReadAsStringAsync());
        // A status of 1 means registration succeeded. The bearer token is read from the first data
        // entry.
        Assert.Equal(1, (int)answer["status"]);
        http.DefaultRequestHeaders.Authorization = new("Bearer", (string)answer["data"][0]["token"]);
        // Each seed call must also answer with status 1, or the test fails before any page opens.
        foreach (var call in calls)
            Assert.Equal(1, (int)JObject.Parse(await (await http.PostAsJsonAsync(api + call.Path, call.Body)).Content.ReadAsStringAsync())["status"]);
        await host.SignInByPhoneAsync(Phone.Substring(3), Password);
        return await host.ShownAsync<MemberPage>();
    }
}
