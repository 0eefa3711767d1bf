/*
 * Drives the app end to end through AppHost and checks what a user would see: pages shown,
 * MessagePopup texts, dialogs, toasts, and the server's member store (host.Store). Every test
 * calls Start, which resets the App statics a new process would have. Start then runs the app, and
 * its beforeStart hook lets a test set the store version or queue dialog answers before the first
 * page loads. The helpers follow the pages in the order the app shows them: RequestOtpAsync,
 * EnterOtpAsync, AgreeToTermsAsync and FillRegisterAsync for sign-up, and OpenSignInAsync under
 * SignInAsync for sign-in. CloseMessageAsync reads and dismisses one popup at a time, so a test's
 * message asserts follow the order the popups appear.
 */
using DranoLia.Api;
using DranoLia.Services.Settings;
using DranoLia.Views.Home;
using DranoLia.Views.Login;
using DranoLia.Views.Login.ChangePassword;
using DranoLia.Views.Login.Forgot;
using DranoLia.Views.Login.LoginEmail;
using DranoLia.Views.Login.LoginOTP;
using DranoLia.Views.Login.LoginPhoneOrEmail;
using DranoLia.Views.Login.ResetPassword;
using DranoLia.Views.Login.SignInPhoneOrEmail;
using DranoLia.Views.Main;
using DranoLia.Views.Main.MessagePopup;
using DranoLia.Views.MemberCardRegister;
using DranoLia.Views.Register;
using DranoLia.Views.TandC;
using DranoLia.Views.Welcome;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xunit;

namespace DranoLia.Tests;

// Entry and account jobs 2-12 (issue 7), each driven from the app's start as a user would.
public class AccountTests
{
    /// <summary>
    /// A card member the store already holds (Id 1001, profile status "need" until its profile page
    /// is saved), written as typed into the phone entry, without the 959 prefix the store keeps.
    /// </summary>
    const string CardPhone = "420000001", CardPassword = "card1234";

    [Fact]
    public async Task UpdatePromptOpensTheStoreAndSignInLandsOnWelcome()
    {
        await using var host = await Start(() =>
        {
            // A store version far above the app's makes the start-up check show the update dialog;
            // the queued true answers it with yes, so the store page opens.
            Plugin.LatestVersion.CrossLatestVersion.StoreVersion = "999.0";
            Page.DialogAnswers.Enqueue(true);
        });
        // Kept so the later wait can tell the Welcome shown after sign-in from this first one.
        var first = await host.ShownAsync<WelcomePage>();
        await AppHost.Until(() => Plugin.LatestVersion.CrossLatestVersion.StoreOpenedCount == 1, "the store page opened");
        Assert.StartsWith("Update Available: A new version", Page.Dialogs[0]);
        // Seeded phones are "959" plus nine digits; Substring(3) leaves the part a user types,
        // e.g. "959412345678" gives "412345678".
        var phone = Seed(host, password: "pass1234").Phone.Substring(3);

        await SignInAsync(host, phone, "pass1234");

        await AppHost.Until(() => host.Shown is WelcomePage shown && shown != first, "a new Welcome");
        Assert.IsType<NavigationPage>(host.App.MainPage);
        // The update check runs again on the new Welcome after sign-in, so its dialog appears
        // twice in all: once at start and once after sign-in.
        Assert.Equal(2, Page.Dialogs.Count(d => d.StartsWith("Update Available")));
    }

    [Fact]
    public async Task SkipOpensTheGuestHomeAndEachOfItsPages()
    {
        await using var host = await Start();
        await host.ShownAsync<WelcomePage>();
        host.Tap(host.Find<Label>("skipLabel"));
        await host.ShownAsync<HomePage>();
        Assert.IsType<NavigationPage>(host.App.MainPage);

        var opens = new (string Button, Type Page)[]
        {
            ("newsButton", typeof(Views.News.NewsPage)), ("priceButton", typeof(Views.Price.PricePage)),
            ("stationsButton", typeof(Views.Stations.StationsPage)), ("nearbyButton", typeof(Views.Nearby.NearbyPage)),
            ("csrButton", typeof(Views.CSR.CSRPage)), ("aboutButton", typeof(Views.About.AboutPage)),
        };
        foreach (var (button, page) in opens)
        {
            host.Click(button);
            await AppHost.Until(() => page.IsInstanceOfType(host.Shown), page.Name + " shown");
            // Back on the NavigationPage is handled (true) by leaving the opened page, which
            // returns to HomePage before the next button is tried.
            Assert.True(host.App.MainPage.SendBackButtonPressed());
            await host.ShownAsync<HomePage>();
        }
    }

    [Fact]
    public async Task SignUpByPhoneWarnsAWrongOtpAndDifferingPasswordsThenSignsIn()
    {
        await using var host = await Start();
        string phone = FreshPhone();
        await RequestOtpAsync(host, "phoneButton", "phEntry", phone);

        // The wrong code only has to differ from the real one: "111111" when the real code is
        // "000000", else "000000".
        await EnterOtpAsync(host, host.Otp("959" + phone) == "000000" ? "111111" : "000000");
        Assert.Equal("Warning Incorrect OTP code", await CloseMessageAsync(host));
        await host.ShownAsync<LoginOTPPage>();

        // After the warning the OTP page stays, so the real code is entered on the same page.
        await EnterOtpAsync(host, host.Otp("959" + phone));
        await AgreeToTermsAsync(host);
        await FillRegisterAsync(host, "abc12345", "abc12399");
        host.Click("registerButton");
        Assert.Equal("Warning Confirm Password and Password are not match.", await CloseMessageAsync(host));
        await host.ShownAsync<RegisterPage>();

        // Only the confirmation is corrected; every other field filled by FillRegisterAsync is
        // still on the page.
        host.Find<Entry>("ConfirmPassword").Text = "abc12345";
        string photo = Path.GetTempFileName(); // empty: the server refuses it, the account is made all the same
        Plugin.Media.CrossMedia.QueuedPhotoPaths.Enqueue(photo);
        // Dialog answers are taken in order, so this one must be queued before the tap that opens
        // the photo choice.
        Page.DialogAnswers.Enqueue("Pick a Photo from Gallery");
        host.Tap((View)host.Find<Image>("profile").Parent);
        await AppHost.Until(() => host.Find<Image>("profile").Source is StreamImageSource, "the picked photo shown");
        host.Click("registerButton");
        await SignedInAsync(host, "New Member");
        // The success message comes first and the photo warning second; CloseMessageAsync must
        // close them in that order.
        Assert.Equal("success Successfully Registered!", await CloseMessageAsync(host));
        Assert.Equal("Warning No photo was sent", await CloseMessageAsync(host));
        Assert.Equal(phone, host.Store.Members.Last().Phone.Substring(3));
        File.Delete(photo);
    }

    [Fact]
    public async Task SignUpByPhoneWithAnEmptyOrShortNumberIsWarned()
    {
        await using var host = await Start();
        await host.ShownAsync<WelcomePage>();
        host.Tap(host.Find<Label>("signUpLabel"));
        await host.ShownAsync<LoginPhoneOrEmailPage>();
        host.Click("phoneButton");
        // Both an empty entry (null) and a four-digit number give the same warning and leave the
        // page as it was.
        foreach (string phone in new[] { null, "1234" })
        {
            host.Find<Entry>("phEntry").Text = phone;
            host.Click("requestOTPButton");
            Assert.Equal("Warning Invalid Phone Number", await CloseMessageAsync(host));
        }
        await host.ShownAsync<LoginPhoneOrEmailPage>();
    }

    [Fact]
    public async Task SignUpWithAPhoneAlreadyRegisteredIsRefusedAndStays()
    {
        await using var host = await Start();
        await RequestOtpAsync(host, "phoneButton", "phEntry", CardPhone);
        await EnterOtpAsync(host, host.Otp("959" + CardPhone));
        await AgreeToTermsAsync(host);
        await FillRegisterAsync(host, "abc12345", "abc12345");
        host.Click("registerButton");
        Assert.Equal("Warning This phone number is already registered", await CloseMessageAsync(host));
        await host.ShownAsync<RegisterPage>();
        // After the refusal the page sets the township again, so the test waits for a selection
        // before it reads the chosen item.
        await AppHost.Until(() => host.Find<Picker>("townshipPicker").SelectedItem != null, "the township picked again");
        Assert.Equal("Bahan", host.Find<Picker>("townshipPicker").Items[host.Find<Picker>("townshipPicker").SelectedIndex]);
    }

    [Fact]
    public async Task SignUpByEmailSignsIn()
    {
        await using var host = await Start();
        string mail = "m" + Guid.NewGuid().ToString("N").Substring(0, 8) + "@example.info";
        await RequestOtpAsync(host, "emailButton", "emailEntry", mail);
        await EnterOtpAsync(host, host.Otp(mail));
        await AgreeToTermsAsync(host);
        await FillRegisterAsync(host, "mail1234", "mail1234");
        // The Email entry on the register page comes already filled with the address the OTP was
        // sent to.
        Assert.Equal(mail, host.Find<Entry>("Email").Text);
        host.Click("registerButton");
        await SignedInAsync(host, "New Member");
        Assert.Equal(mail, host.Store.Members.Last().Mail);
    }

    [Fact]
    public async Task SignInByPhoneWithRememberMeAndANewStartPrefillsTheLoginPage()
    {
        await using var host = await Start();
        string phone = Seed(host, password: "pass1234").Phone.Substring(3);
        await SignInAsync(host, phone, "pass1234", remember: true);
        await SignedInAsync(host, "Seeded Member");

        // Restart begins a new app start against the same store; the saved login is what pre-fills
        // the page.
        host.Restart();
        await OpenSignInAsync(host);
        await AppHost.Until(() => host.Find<Entry>("phEntry").Text == phone && host.Find<Entry>("pwdEntry").Text == "pass1234", "the login page pre-filled");
        Assert.True(host.Find<CheckBox>("rememberCheckBox").IsChecked);
        host.Click("loginBtn");
        await SignedInAsync(host, "Seeded Member");
    }

    [Fact]
    public async Task SignInWithRememberMeUntickedForgetsTheLoginOnTheNextStart()
    {
        await using var host = await Start();
        string phone = Seed(host, password: "pass1234").Phone.Substring(3);
        await SignInAsync(host, phone, "pass1234", remember: true);
        await SignedInAsync(host, "Seeded Member");
        // The second sign-in, with remember unticked, must clear what the first one saved.
        host.Restart();
        await SignInAsync(host, phone, "pass1234", remember: false);
        await SignedInAsync(host, "Seeded Member");

        host.Restart();
        await OpenSignInAsync(host);
        Assert.False(host.Find<CheckBox>("rememberCheckBox").IsChecked);
        Assert.True(string.IsNullOrEmpty(host.Find<Entry>("phEntry").Text));
    }

    [Fact]
    public async Task SignInWithAWrongPasswordIsWarnedAndStays()
    {
        await using var host = await Start();
        await SignInAsync(host, CardPhone, "wrong999");
        Assert.Equal("Warning Incorrect Username Or Password", await CloseMessageAsync(host));
        await host.ShownAsync<LoginPage>();
    }

    [Fact]
    public async Task SignInByEmailAndPassword()
    {
        await using var host = await Start();
        // A member seeded with a mail gets an empty phone (see Seed), so the mail is the only way
        // to sign in.
        var member = Seed(host, mail: "Reader" + Guid.NewGuid().ToString("N").Substring(0, 6) + "@example.com", password: "read1234");
        await SignInAsync(host, member.Mail, "read1234", byMail: true);
        await SignedInAsync(host, "Seeded Member");
    }

    [Fact]
    public async Task CardMemberCompletesTheProfileOnFirstSignInThenGoesStraightToTheShell()
    {
        await using var host = await Start();
        await OpenCardProfileAsync(host);
        Assert.Equal(CardPhone, host.Find<Entry>("Telephone").Text);
        await FillNrcAsync(host, "123456");
        await FillPlaceAsync(host);
        // a photo picked, then the camera and the gallery cancelled: the photo stays
        var photo = Path.Combine(Path.GetTempPath(), "card-" + Guid.NewGuid() + ".png");
        // Arbitrary content; the store's copy is compared with it byte for byte below.
        File.WriteAllBytes(photo, new byte[] { 0x89, 0x50, 0x4E, 0x47, 5, 6 });
        Plugin.Media.CrossMedia.QueuedPhotoPaths.Enqueue(photo);
        foreach (var choice in new[] { "Pick a Photo from Gallery", "Take a Picture", "Pick a Photo from Gallery" })
        {
            Page.DialogAnswers.Enqueue(choice);
            // The photo area is the first Grid on the page that has a gesture recognizer; each tap
            // uses up one queued answer.
            host.Tap(AppHost.Descendants(host.Shown).OfType<Grid>().First(g => g.GestureRecognizers.Count > 0));
        }
        host.Click("saveButton");
        await SignedInAsync(host, "Aung Min");
        Assert.Equal("success Successfully Registered!", await CloseMessageAsync(host));
        var card = host.Store.Members.Single(m => m.Id == 1001);
        // The NRC is built from the picker choices and the number: "12/" + "KaMaYa" + "(N)" +
        // "123456". Saving moves the profile status from "need" to "no_need".
        Assert.Equal(("Aung Min", "12/KaMaYa(N)123456", "no_need"), (card.Name, card.Nrc, card.ProfileStatus));
        Assert.Equal(File.ReadAllBytes(photo), host.Store.Photos[card.Photo]);
        File.Delete(photo);

        host.Restart();
        // With the profile now complete, this sign-in skips MemberCardRegisterPage and goes to the
        // shell.
        await SignInAsync(host, CardPhone, CardPassword);
        await SignedInAsync(host, "Aung Min");
    }

    [Fact]
    public async Task CardMemberProfileWithAnotherMembersNrcIsRefusedAndStays()
    {
        await using var host = await Start();
        string taken = Seed(host).Nrc;
        await OpenCardProfileAsync(host);
        // The last six characters of the seeded NRC, with town BaHaNa, rebuild the seeded member's
        // NRC exactly: "12/BaHaNa(N)" plus the same six digits.
        await FillNrcAsync(host, taken.Substring(taken.Length - 6), "BaHaNa");
        await FillPlaceAsync(host);
        host.Click("saveButton");
        Assert.Equal("Warning This NRC is already registered", await CloseMessageAsync(host));
        Assert.IsType<MemberCardRegisterPage>(host.App.MainPage);
        // The refused save leaves the card member unchanged in the store.
        Assert.Equal("need", host.Store.Members.Single(m => m.Id == 1001).ProfileStatus);
    }

    [Fact]
    public async Task ForgotPasswordResetsItByNrcAndOtp()
    {
        await using var host = await Start();
        await OpenSignInAsync(host);
        host.Tap(AppHost.Descendants(host.Shown).OfType<Label>().Single(l => l.Text == "Forgot password?"));
        await host.ShownAsync<ForgotPage>();
        await FillNrcAsync(host, "123456");
        host.Click("requestOTPButton");
        await host.ShownAsync<LoginOTPPage>();
        // The NRC "12/KaMaYa(N)123456" belongs to the card member, so the OTP goes to that
        // member's phone.
        Assert.Equal("Sent to +959" + CardPhone, host.Find<Label>("PhNumberLbl").Text);
        await EnterOtpAsync(host, host.Otp("959" + CardPhone));
        await host.ShownAsync<ResetPasswordPage>();
        // The first reset is sent with both password entries empty, which gives the letter
        // warning.
        host.Click("resetButton");
        Assert.Equal("Warning! Your password must contain at least one letter!", await CloseMessageAsync(host));
        host.Find<Entry>("Password").Text = "new12345";
        host.Find<Entry>("ConfirmPassword").Text = "new12345";
        host.Click("resetButton");
        Assert.Equal("Success Reset Password Successfully", await CloseMessageAsync(host));
        await host.ShownAsync<WelcomePage>();

        await SignInAsync(host, CardPhone, CardPassword);
        // The old card password no longer works after the reset.
        Assert.Equal("Warning Incorrect Username Or Password", await CloseMessageAsync(host));
        host.Find<Entry>("pwdEntry").Text = "new12345";
        host.Click("loginBtn");
        // The card member's profile is still incomplete in this test, so sign-in lands on
        // MemberCardRegisterPage, not the shell.
        await AppHost.Until(() => host.App.MainPage is MemberCardRegisterPage, "signed in with the new password");
    }

    [Fact]
    public async Task ForgotPasswordWithAnUnknownNrcIsWarnedAndStays()
    {
        await using var host = await Start();
        // The forgot link is also reached from the email sign-in page.
        await OpenSignInAsync(host, byMail: true);
        host.Tap(AppHost.Descendants(host.Shown).OfType<Label>().Single(l => l.Text == "Forgot password?"));
        await host.ShownAsync<ForgotPage>();
        await FillNrcAsync(host, "654321");
        host.Click("requestOTPButton");
        Assert.Equal("Warning No member is registered with this NRC", await CloseMessageAsync(host));
        await host.ShownAsync<ForgotPage>();
    }

    [Fact]
    public async Task ChangePasswordWhileSignedIn()
    {
        await using var host = await Start();
        string phone = Seed(host, password: "old12345").Phone.Substring(3);
        await SignInAsync(host, phone, "old12345");
        var shell = await SignedInAsync(host, "Seeded Member");
        host.OpenShellItem("Change Password");
        await host.ShownAsync<ChangePasswordPage>();

        await ChangePasswordAsync(host, "wrong123", "new12345");
        Assert.Equal("Fail The old password is incorrect", await CloseMessageAsync(host));
        await ChangePasswordAsync(host, "old12345", "new12345");
        Assert.Equal("Success Password Changed Successfully!", await CloseMessageAsync(host));
        // A successful change replaces the shell with a new MainPage, which is then waited on to
        // finish loading.
        await AppHost.Until(() => host.App.MainPage != shell, "a new shell");
        await SignedInAsync(host, "Seeded Member");

        host.Restart();
        await SignInAsync(host, phone, "new12345");
        await SignedInAsync(host, "Seeded Member");
    }

    [Fact]
    public async Task LogoutAskedFirstThenConfirmedShowsWelcomeAndClearsTheToken()
    {
        await using var host = await Start();
        string phone = Seed(host, password: "pass1234").Phone.Substring(3);
        await SignInAsync(host, phone, "pass1234");
        var shell = await SignedInAsync(host, "Seeded Member");
        var settings = DependencyService.Get<ISettingService>();
        Assert.NotEqual("", settings.AuthAccessToken);

        var logout = shell.Items.Single(i => i.Title == "Logout");
        // No answer is queued yet, so the confirmation does not go through: the shell and the
        // token both stay.
        shell.OnFlyoutItemSelected(logout);
        Assert.Contains("Logout: Do you want to Logout?", Page.Dialogs);
        Assert.Same(shell, host.App.MainPage);
        Assert.NotEqual("", settings.AuthAccessToken);

        Page.DialogAnswers.Enqueue(true);
        shell.OnFlyoutItemSelected(logout);
        await host.ShownAsync<WelcomePage>();
        Assert.Equal("", settings.AuthAccessToken);
    }

    [Fact]
    public async Task BackTwiceOnWelcomeAndOnTheShellLeaves()
    {
        await using var host = await Start();
        await host.ShownAsync<WelcomePage>();
        // The first back press on Welcome is handled (true) and only shows the toast; the second,
        // soon after, is not handled (false), which lets the app close.
        Assert.True(host.App.MainPage.SendBackButtonPressed());
        Assert.Equal(new[] { "Press again to exit" }, host.Toasts);
        Assert.False(host.App.MainPage.SendBackButtonPressed());

        string phone = Seed(host, password: "pass1234").Phone.Substring(3);
        await SignInAsync(host, phone, "pass1234");
        await SignedInAsync(host, "Seeded Member");
        Assert.True(host.App.MainPage.SendBackButtonPressed());
        // The shell shows the same toast, making two in total since the app started.
        Assert.Equal(2, host.Toasts.Count);
        Assert.False(host.App.MainPage.SendBackButtonPressed());
    }

    [Fact]
    public async Task BackAgainAfterTwoSecondsOnlyWarnsAgain()
    {
        await using var host = await Start();
        await host.ShownAsync<WelcomePage>();
        Assert.True(host.App.MainPage.SendBackButtonPressed());
        // A wait longer than the two-second window, so the next press counts as a first press
        // again and is handled.
        await Task.Delay(2300);
        Assert.True(host.App.MainPage.SendBackButtonPressed());
        Assert.Equal(2, host.Toasts.Count);
    }

    // A new start of the app process: its statics as a fresh process has them.
    static Task<AppHost> Start(Action beforeStart = null) => AppHost.StartAsync(() =>
    {
        // These App statics outlive a test's app, so they are cleared here as a fresh process
        // would have them.
        App.User_Phone_Number = null;
        App.User_Email = null;
        App.FotgotPassword = 0;
        beforeStart?.Invoke();
    });


    // A member already on the server, signed up earlier (its profile complete).
    static Member Seed(AppHost host, string phone = null, string mail = "", string password = "pass1234")
    {
        var store = host.Store;
        lock (store)
        {
            // Ids start at 5001 plus the member count, e.g. 2 members already stored gives 5003.
            // The phone is "959" plus nine digits, and the NRC uses town BaHaNa with six fresh
            // digits.
            var member = new Member { Id = 5001 + store.Members.Count, Name = "Seeded Member", Phone = phone ?? "959" + FreshPhone(), Mail = mail, Password = password, Nrc = "12/BaHaNa(N)" + FreshNrc(), IssueDate = DateTime.Today };
            // A mail member gets an empty phone, so it can be found only by its mail.
            if (mail != "")
                member.Phone = "";
            store.Members.Add(member);
            return member;
        }
    }

    /// <summary>
    /// Next's upper bound is exclusive, giving 8 digits after "4": a nine-digit number such as
    /// "412345678".
    /// </summary>
    static string FreshPhone() => "4" + Random.Shared.Next(10000000, 99999999);

    /// <summary>
    /// Always six digits, from 100000 to 999998.
    /// </summary>
    static string FreshNrc() => Random.Shared.Next(100000, 999999).ToString();

    static async Task OpenSignInAsync(AppHost host, bool byMail = false)
    {
        await host.ShownAsync<WelcomePage>();
        host.Click("signInButton");
        await host.ShownAsync<SignInPhoneOrEmailPage>();
        host.Click(byMail ? "emailButton" : "phoneButton");
        await AppHost.Until(() => byMail ? host.Shown is LoginEmailPage : host.Shown is LoginPage, "the sign-in page");
    }

    static async Task SignInAsync(AppHost host, string user, string password, bool byMail = false, bool remember = false)
    {
        await OpenSignInAsync(host, byMail);
        // The user entry is named phEntry on both sign-in pages, so the same lines fill a phone or
        // a mail.
        host.Find<Entry>("phEntry").Text = user;
        host.Find<Entry>("pwdEntry").Text = password;
        host.Find<CheckBox>("rememberCheckBox").IsChecked = remember;
        host.Click("loginBtn");
    }

    // The member shell, its dashboard loaded with the member's name in the flyout header.
    static async Task<MainPage> SignedInAsync(AppHost host, string name)
    {
        await AppHost.Until(() => host.App.MainPage is MainPage, "the member shell");
        var shell = (MainPage)host.App.MainPage;
        // The header fills only after the member's data loads, so waiting for the name also waits
        // for that load.
        await AppHost.Until(() => AppHost.Texts((Element)shell.FlyoutHeader).Contains(name), name + " in the flyout header");
        // the member page's own load is over too: a load still running when a test ends reaches the next test's app
        await AppHost.Until(() => shell.CurrentPage?.BindingContext is object model && !(bool)model.GetType().GetProperty("IsBusy").GetValue(model), "the member page loaded");
        return shell;
    }

    // The message popup's title and message; then closed with its OK button.
    static async Task<string> CloseMessageAsync(AppHost host)
    {
        var popup = await host.ShownAsync<MessagePopup>();
        // Title and message joined with one space, e.g. "Warning" and "Incorrect OTP code" give
        // "Warning Incorrect OTP code".
        string text = string.Join(" ", AppHost.Texts(popup));
        AppHost.Find<Button>(popup, "closeButton").SendClicked();
        // Waiting until the popup leaves the stack keeps the next ShownAsync from finding this
        // same popup again.
        await AppHost.Until(() => !PopupNavigation.Instance.PopupStack.Contains(popup), "the popup closed");
        return text;
    }

    static async Task RequestOtpAsync(AppHost host, string choice, string entry, string to)
    {
        await host.ShownAsync<WelcomePage>();
        host.Tap(host.Find<Label>("signUpLabel"));
        await host.ShownAsync<LoginPhoneOrEmailPage>();
        host.Click(choice);
        host.Find<Entry>(entry).Text = to;
        host.Click("requestOTPButton");
        // StartsWith, because the message goes on after this text.
        Assert.StartsWith("Success OTP had been sent.", await CloseMessageAsync(host));
        await host.ShownAsync<LoginOTPPage>();
    }

    static async Task EnterOtpAsync(AppHost host, string code)
    {
        await host.ShownAsync<LoginOTPPage>();
        // One digit into each of box1 to box6; a code shorter than six characters would throw.
        for (int i = 0; i < 6; i++)
            host.Find<Entry>("box" + (i + 1)).Text = code[i].ToString();
        host.Click("ButtonClick");
    }

    static async Task AgreeToTermsAsync(AppHost host)
    {
        await host.ShownAsync<TermsAndConditions>();
        // Continue stays hidden until the agreement box is ticked.
        Assert.False(host.Find<Button>("btnContinue").IsVisible);
        host.Find<CheckBox>("agreeCheckBox").IsChecked = true;
        host.Click("btnContinue");
        await host.ShownAsync<RegisterPage>();
    }

    static async Task FillRegisterAsync(AppHost host, string password, string confirm)
    {
        await host.ShownAsync<RegisterPage>();
        host.Find<Entry>("Name").Text = "New Member";
        host.Find<Entry>("Password").Text = password;
        host.Find<Entry>("ConfirmPassword").Text = confirm;
        host.Find<DatePicker>("DOBPicker").Date = new DateTime(1990, 5, 1);
        await FillNrcAsync(host, FreshNrc());
        await FillPlaceAsync(host);
    }

    // The card member's first sign-in: the profile page, name and birth date filled.
    static async Task OpenCardProfileAsync(AppHost host)
    {
        await SignInAsync(host, CardPhone, CardPassword);
        await AppHost.Until(() => host.Shown is MemberCardRegisterPage, "MemberCardRegisterPage");
        host.Find<Entry>("Name").Text = "Aung Min";
        host.Find<DatePicker>("DOBPicker").Date = new DateTime(1985, 4, 12);
    }

    static async Task FillNrcAsync(AppHost host, string number, string town = "KaMaYa")
    {
        // Pick waits for each item to appear, so a list filled only after the previous choice
        // still works.
        await Pick(host.Find<Picker>("DivisionPick"), "12/");
        await Pick(host.Find<Picker>("TownPick"), town);
        await Pick(host.Find<Picker>("TypePick"), "(N)");
        host.Find<Entry>("NRCNumberEntry").Text = number;
    }

    static async Task FillPlaceAsync(AppHost host)
    {
        await Pick(host.Find<Picker>("customerPicker"), "Private car");
        await Pick(host.Find<Picker>("regionPicker"), "Yangon");
        await Pick(host.Find<Picker>("townshipPicker"), "Bahan");
        host.Find<Entry>("Address").Text = "12 Test Road";
    }

    static async Task ChangePasswordAsync(AppHost host, string old, string password)
    {
        await host.ShownAsync<ChangePasswordPage>();
        host.Find<Entry>("OldPassword").Text = old;
        host.Find<Entry>("Password").Text = password;
        host.Find<Entry>("ConfirmPassword").Text = password;
        host.Click("saveButton");
    }

    static async Task Pick(Picker picker, string text)
    {
        // The picker's Title only names it in the failure message; the wait ends once the item is
        // present.
        await AppHost.Until(() => picker.Items.Contains(text), text + " in " + picker.Title);
        // Selecting by index sets the picker as a user's choice would; IndexOf cannot give -1 here
        // because the wait above has passed.
        picker.SelectedIndex = picker.Items.IndexOf(text);
    }
}
