// Stand-in for the DranoLia member server (https://app.example/api/) and for the Google Places
// search (https://maps.googleapis.com/maps/api/place/): the HTTP side. Routes each path the app's
// services call to the in-memory Store, checks the bearer token where the app sends one, and
// listens on 127.0.0.1 only. Start: dotnet run --project stubs/Api -- --urls http://127.0.0.1:5080
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace DranoLia.Api
{
    public static class ApiServer
    {
        static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions
        {
            PropertyNamingPolicy = null,
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
        };

        public static void Main(string[] args)
        {
            int index = Array.IndexOf(args, "--urls");
            string url = index >= 0 && index + 1 < args.Length ? args[index + 1] : "http://127.0.0.1:5080";
            Create(url).Run();
        }

        /// <summary>Builds the server listening on <paramref name="url"/> (http://127.0.0.1:PORT; port 0 picks a free one,
        /// read it from app.Urls after StartAsync). The store is app.Services.GetRequiredService&lt;Store&gt;().</summary>
        public static WebApplication Create(string url, ILoggerProvider extraLogger = null)
        {
            if (!Uri.TryCreate(url, UriKind.Absolute, out Uri uri) || !IPAddress.TryParse(uri.Host, out IPAddress address) || !IPAddress.IsLoopback(address))
            {
                throw new ArgumentException("The server listens on 127.0.0.1 only, e.g. http://127.0.0.1:5080", nameof(url));
            }
            WebApplicationBuilder builder = WebApplication.CreateBuilder(new WebApplicationOptions { ApplicationName = typeof(ApiServer).Assembly.GetName().Name });
            builder.WebHost.UseUrls(url);
            builder.Logging.ClearProviders();
            builder.Logging.AddSimpleConsole(options => options.SingleLine = true);
            builder.Logging.SetMinimumLevel(LogLevel.Information);
            builder.Logging.AddFilter("Microsoft", LogLevel.Warning);
            builder.Logging.AddFilter("Microsoft.Hosting.Lifetime", LogLevel.Information);
            if (extraLogger != null)
            {
                builder.Logging.AddProvider(extraLogger);
            }
            builder.Services.AddSingleton(services => new Store(services.GetRequiredService<ILoggerFactory>().CreateLogger("DranoLia.Api.Gateway")));

            WebApplication app = builder.Build();
            Store store = app.Services.GetRequiredService<Store>();
            Map(app, store);
            return app;
        }

        static void Map(WebApplication app, Store store)
        {
            RouteGroupBuilder api = app.MapGroup("/api");

            // sign-in: JSON or the OAuth form; a wrong password gets an answer without "member"
            api.MapPost("/token", async (HttpRequest request) =>
            {
                Body body = await Body.ReadAsync(request);
                object answer;
                lock (store)
                {
                    answer = store.SignIn(body.Text("username"), body.Text("password"));
                }
                return Json(answer ?? new { error = "invalid_grant", error_description = "The user name or password is incorrect." });
            });

            RouteGroupBuilder register = api.MapGroup("/mobile/MemberRegister");
            Post(register, "/SendVerificationSMS", store, body => store.SendSms(body.Text("PhoneNo")));
            Post(register, "/SendVerificationEmail", store, body => store.SendMail(body.Text("mail")));
            Post(register, "/CheckSMSOTP", store, body => store.CheckOtp(body.Text("PhoneNo"), body.Text("mail"), body.Text("optcode", "otpcode")));
            Post(register, "/SaveMemberList", store, store.Register);
            Post(register, "/forgetPassword", store, body => store.ForgetPassword(body.Text("nrc")));
            Post(register, "/ResetPassword", store, store.ResetPassword);
            Post(register, "/GetTownship", store, body => store.Townships(body.Int("divisionid")));
            Get(register, "/GetDivision", store, request => store.Divisions());
            Get(register, "/GetCustomerType", store, request => store.CustomerTypes());
            Auth(register, "/NewPassword", store, (member, token, body) => store.NewPassword(member, body));
            Auth(register, "/SaveMemberCardUser", store, store.SaveMemberCardUser);
            Auth(register, "/GetMemberDashboard", store, (member, token, body) => store.Dashboard(member));
            Auth(register, "/GetMemberList", store, (member, token, body) => store.Profile(member));
            Auth(register, "/UpdateMemberList", store, (member, token, body) => store.UpdateProfile(member, body));
            Auth(register, "/SaveContact", store, (member, token, body) => store.SaveContact(member, body));
            Auth(register, "/CheckRedeemCode", store, (member, token, body) => store.CheckRedeemCode(member, body.Text("Redeemcode")));

            RouteGroupBuilder history = api.MapGroup("/mobile/History");
            Auth(history, "/GetOpportunityList", store, (member, token, body) => store.Gifts(member));
            Auth(history, "/SaveRedeem", store, (member, token, body) => store.SaveRedeem(member, body.Long("opportunityID"), body.Text("carNo")));
            Auth(history, "/GetPendingRedeemlist", store, (member, token, body) => store.PendingList(member));
            Auth(history, "/UpdateRedeem", store, (member, token, body) => store.UpdateRedeem(member, body.Long("redeemid"), body.Text("carNo")));
            Auth(history, "/GetRedeemHistory", store, (member, token, body) => store.RedeemHistory(member, body.Text("Date")));
            Auth(history, "/GetTransactionHistory", store, (member, token, body) => store.TransactionHistory(member, body.Text("Date")));
            Auth(history, "/GetMemberNoti", store, (member, token, body) => store.NotificationList(member, body.Text("Date")));
            Auth(history, "/GetMemberNotiDetail", store, (member, token, body) => store.NotificationDetail(member, body.Int("NotiID")));
            Auth(history, "/GetMemberNotiCount", store, (member, token, body) => store.NotificationCount(member, body.Text("Date")));

            Auth(api, "/mobile/NotificationCallApi/SendPointExpireOnDashboard", store, (member, token, body) => store.PointExpiry(member));
            Auth(api, "/mobile/fileservice/Download/MembersProfile", store, (member, token, body) => store.DownloadPhoto(member, body.Text("photo")));

            // multipart as GlobalFunction.UploadPhoto sends it: "files" = the bytes, "photo" = "<memberID>/<ext>"
            api.MapPost("/mobile/fileservice/Upload/MembersProfile", async (HttpRequest request) =>
            {
                if (!request.HasFormContentType)
                {
                    return Json(new { status = 0, messages = "Send the photo as multipart/form-data", data = Array.Empty<object>() });
                }
                IFormCollection form = await request.ReadFormAsync();
                IFormFile file = form.Files.GetFile("files");
                byte[] bytes = null;
                if (file != null)
                {
                    using (var memory = new MemoryStream())
                    {
                        await file.CopyToAsync(memory);
                        bytes = memory.ToArray();
                    }
                }
                lock (store)
                {
                    Member member = store.MemberOfToken(Token(request));
                    return member == null ? Denied() : Json(store.UploadPhoto(member, form["photo"].ToString(), bytes));
                }
            });

            Get(api, "/mobile/News/GetNewsList", store, request => store.News($"{request.Scheme}://{request.Host}/"));
            Get(api, "/mobile/CSR/GetCSRList", store, request => store.Csr());
            Get(api, "/mobile/Station/GetStationList", store, request => store.Stations());
            Get(api, "/mobile/TermsAndConditions/GetTandC", store, request => store.TermsAndConditions());
            Get(api, "/api/mobile_pricelist", store, request => store.Prices(int.TryParse(request.Query["keywordid"], out int id) ? id : 0));

            RouteGroupBuilder places = app.MapGroup("/maps/api/place");
            // Google's Nearby Search answers REQUEST_DENIED when no key parameter is sent. This
            // stub reads no key and answers any request whose location and radius parse.
            Get(places, "/nearbysearch/json", store, request =>
            {
                string[] location = request.Query["location"].ToString().Split(',');
                if (location.Length != 2 || !double.TryParse(location[0], NumberStyles.Float, CultureInfo.InvariantCulture, out double lat)
                    || !double.TryParse(location[1], NumberStyles.Float, CultureInfo.InvariantCulture, out double lng)
                    || !double.TryParse(request.Query["radius"], NumberStyles.Float, CultureInfo.InvariantCulture, out double radius))
                {
                    return new { html_attributions = Array.Empty<object>(), results = Array.Empty<object>(), status = "INVALID_REQUEST" };
                }
                return store.NearbySearch(lat, lng, Math.Min(radius, 50000), request.Query["type"], request.Query["keyword"]);
            });
            // Google's Place Details also needs a key and honours a fields parameter that chooses
            // which fields come back. This stub reads neither and gives every known place_id the
            // same fixed set of fields.
            Get(places, "/details/json", store, request => string.IsNullOrEmpty(request.Query["place_id"])
                ? new { html_attributions = Array.Empty<object>(), status = "INVALID_REQUEST" }
                : store.PlaceDetails(request.Query["place_id"]));
        }

        static IResult Json(object value) => Results.Json(value, JsonOptions);

        static IResult Denied() => Results.Json(new { Message = "Authorization has been denied for this request." }, JsonOptions, statusCode: StatusCodes.Status401Unauthorized);

        // "Authorization: Bearer <token>" from PostDataByAuth, "Authorization: <token>" from UploadPhoto
        static string Token(HttpRequest request)
        {
            string header = request.Headers.Authorization.ToString().Trim();
            return header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) ? header.Substring(7).Trim() : header;
        }

        static void Get(IEndpointRouteBuilder group, string path, Store store, Func<HttpRequest, object> answer)
        {
            group.MapGet(path, (HttpRequest request) =>
            {
                lock (store)
                {
                    return Json(answer(request));
                }
            });
        }

        static void Post(IEndpointRouteBuilder group, string path, Store store, Func<Body, object> answer)
        {
            group.MapPost(path, async (HttpRequest request) =>
            {
                Body body = await Body.ReadAsync(request);
                lock (store)
                {
                    return Json(answer(body));
                }
            });
        }

        // an endpoint the app calls with PostDataByAuth: the token names the member; a MemberID or userid sent must be that member's
        static void Auth(IEndpointRouteBuilder group, string path, Store store, Func<Member, string, Body, object> answer)
        {
            group.MapPost(path, async (HttpRequest request) =>
            {
                Body body = await Body.ReadAsync(request);
                string token = Token(request);
                lock (store)
                {
                    Member member = store.MemberOfToken(token);
                    if (member == null)
                    {
                        return Denied();
                    }
                    string claimed = body.Text("MemberID", "userid");
                    if (claimed != "" && claimed != member.Id.ToString())
                    {
                        return Results.Json(new { Message = "This token belongs to another member." }, JsonOptions, statusCode: StatusCodes.Status403Forbidden);
                    }
                    return Json(answer(member, token, body));
                }
            });
        }
    }

    /// <summary>A request's fields, from a JSON object or a form, looked up by name without regard to case.</summary>
    public class Body
    {
        readonly Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public static async Task<Body> ReadAsync(HttpRequest request)
        {
            var body = new Body();
            if (request.HasFormContentType)
            {
                foreach (var field in await request.ReadFormAsync())
                {
                    body.values[field.Key] = field.Value.ToString();
                }
                return body;
            }
            string text = await new StreamReader(request.Body).ReadToEndAsync();
            try
            {
                using (JsonDocument document = JsonDocument.Parse(text.Trim() == "" ? "{}" : text))
                {
                    if (document.RootElement.ValueKind == JsonValueKind.Object)
                    {
                        foreach (JsonProperty property in document.RootElement.EnumerateObject())
                        {
                            JsonElement value = property.Value;
                            body.values[property.Name] = value.ValueKind switch
                            {
                                JsonValueKind.String => value.GetString(),
                                JsonValueKind.Null => null,
                                JsonValueKind.True => "true",
                                JsonValueKind.False => "false",
                                _ => value.GetRawText(),
                            };
                        }
                    }
                }
            }
            catch (JsonException)
            {
            }
            return body;
        }

        /// <summary>The first of these fields that is present, trimmed ("" when none is).</summary>
        public string Text(params string[] names)
        {
            foreach (string name in names)
            {
                if (values.TryGetValue(name, out string value) && value != null)
                {
                    return value.Trim();
                }
            }
            return "";
        }

        public int Int(string name, int fallback = 0) => (int)Long(name, fallback);

        public long Long(string name, long fallback = 0) =>
            double.TryParse(Text(name), NumberStyles.Float, CultureInfo.InvariantCulture, out double number) ? (long)number : fallback;
    }
}
