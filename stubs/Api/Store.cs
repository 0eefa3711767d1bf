// Stand-in for the DranoLia member server's back end: members, passwords, OTPs, tokens, stars,
// vouchers, redemptions, notifications, histories, photos and messages, kept in memory and seeded
// from data.json. Every answer is built from this state in the JSON shape the app's models read.
// The SMS and mail gateways are not rebuilt: a code that would go out is written to the log.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text.Json;
using Microsoft.Extensions.Logging;

namespace DranoLia.Api
{
    public class Member
    {
        public int Id;
        public string CardNo = "";
        public string Name = "";
        public string Phone = "";
        public string Mail = "";
        public string Password = "";
        public string Nrc = "";
        public int NrcType;
        public DateTime DateOfBirth;
        public string Address = "";
        public int CustomerType;
        public int DivisionId;
        public int TownshipId;
        public DateTime IssueDate;
        public string ProfileStatus = "no_need";
        public string Photo = "";
        public List<StarBatch> Batches = new List<StarBatch>();

        public long TotalStars => Batches.Sum(batch => (long)batch.Left);
    }

    public class MemberSeed : Member
    {
        public int Stars;
    }

    public class StarBatch
    {
        public int Left;
        public DateTime Expiry;
    }

    public class Township { public int Id; public string Name; }
    public class Division { public int Id; public string Name; public List<Township> Townships; }
    public class NamedItem { public int Id; public string Name; }
    public class City { public string Name; public double Lat; public double Lng; }
    public class Station { public string Id, Name, NameMm, Address, AddressMm, Phone; public double Lat, Lng; }
    public class PriceKeyword { public int Id; public string Name, NameMm, Type; public DateTimeOffset Modified; public Dictionary<string, long> Prices; }
    public class NewsArticle { public long Id; public string Title, MmTitle, ShortDescription, Description, Image; public DateTimeOffset Created; }
    public class CsrArticle { public long Id; public string Title, MmTitle, Description, MmDescription, Image; public DateTimeOffset Modified; }
    public class Gift { public long Id; public string Name; public int Stars; public bool Instant; public int ValidMonths; public string Icon; }
    public class Voucher { public string Code; public int Stars; public string StationId; public int UsedBy; }

    public class DataFile
    {
        public City City;
        public string Icon;
        public int StarValidityMonths, CardValidityYears, OtpValidityMinutes;
        public List<Division> Divisions;
        public List<NamedItem> CustomerTypes, Grades;
        public List<Station> Stations;
        public List<PriceKeyword> PriceKeywords;
        public List<NewsArticle> News;
        public List<CsrArticle> Csr;
        public string TermsHtml;
        public List<Gift> Gifts;
        public List<Voucher> Vouchers;
        public List<MemberSeed> Members;
    }

    public class Redemption { public long Id; public int MemberId; public Gift Gift; public int Stars; public DateTime Date; public string CarNo; public bool Pending; }
    public class Transaction { public int MemberId; public string Type, Description, StationName; public int Stars; public DateTime Date; }
    public class Notice { public int Id; public int MemberId; public string Title, Content, Image; public DateTime Date; public bool Read; }
    public class ContactMessage { public int MemberId; public string Name, Mail, Subject, Message; public DateTime Date; }

    public class Store
    {
        const string DateFormat = "yyyy-MM-dd HH:mm";
        const string IsoFormat = "yyyy-MM-ddTHH:mm:ss";

        readonly ILogger gateway;
        public readonly DataFile Data;
        public readonly List<Member> Members = new List<Member>();
        public readonly Dictionary<string, int> Tokens = new Dictionary<string, int>();
        public readonly Dictionary<string, (string Code, DateTime Expiry)> Otps = new Dictionary<string, (string, DateTime)>();
        public readonly Dictionary<string, byte[]> Photos = new Dictionary<string, byte[]>();
        public readonly List<Redemption> Redemptions = new List<Redemption>();
        public readonly List<Transaction> Transactions = new List<Transaction>();
        public readonly List<Notice> Notices = new List<Notice>();
        public readonly List<ContactMessage> Contacts = new List<ContactMessage>();
        int nextMemberId, nextNoticeId = 1;
        long nextRedeemId = 1;

        public Store(ILogger gateway)
        {
            this.gateway = gateway;
            using (Stream stream = typeof(Store).Assembly.GetManifestResourceStream("DranoLia.Api.data.json"))
            {
                var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = true, IncludeFields = true, ReadCommentHandling = JsonCommentHandling.Skip };
                Data = JsonSerializer.Deserialize<DataFile>(stream, options);
            }
            foreach (Gift gift in Data.Gifts)
            {
                gift.Icon = gift.Icon ?? Data.Icon;
            }
            foreach (MemberSeed seed in Data.Members)
            {
                if (seed.Stars > 0)
                {
                    seed.Batches.Add(new StarBatch { Left = seed.Stars, Expiry = DateTime.Now.Date.AddMonths(Data.StarValidityMonths) });
                }
                Members.Add(seed);
            }
            nextMemberId = Members.Count == 0 ? 1001 : Members.Max(member => member.Id) + 1;
        }

        // ---- helpers ----

        static object Answer(int status, string messages, object data = null) => new { status, messages, data = data ?? Array.Empty<object>() };

        public static string CleanPhone(string phone)
        {
            string digits = new string((phone ?? "").Where(char.IsDigit).ToArray());
            return digits.Length <= 3 ? "" : digits;   // "959" alone: an e-mail sign-up sends no phone
        }

        static string CleanMail(string mail) => (mail ?? "").Trim().ToLowerInvariant();

        static string CleanNrc(string nrc) => (nrc ?? "").Replace(" ", "").ToUpperInvariant();

        static DateTime ParseDate(string text, DateTime fallback) =>
            DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out DateTime date) ? date : fallback;

        static DateTime? DayOf(string text) =>
            DateTime.TryParseExact((text ?? "").Trim(), "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime day) ? day : (DateTime?)null;

        Member FindByPhone(string phone) => phone == "" ? null : Members.FirstOrDefault(member => member.Phone == phone);
        Member FindByMail(string mail) => mail == "" ? null : Members.FirstOrDefault(member => CleanMail(member.Mail) == mail);
        Member FindByNrc(string nrc) => nrc == "" ? null : Members.FirstOrDefault(member => CleanNrc(member.Nrc) == nrc);

        public Member MemberOfToken(string token) =>
            token != null && Tokens.TryGetValue(token, out int id) ? Members.FirstOrDefault(member => member.Id == id) : null;

        string IssueToken(Member member)
        {
            string token = Convert.ToHexString(RandomNumberGenerator.GetBytes(24)).ToLowerInvariant();
            Tokens[token] = member.Id;
            return token;
        }

        // phone and mail as cleaned (the OTP's key); shownMail as the member wrote it, for the log line
        void SendCode(string phone, string mail, string shownMail)
        {
            string code = RandomNumberGenerator.GetInt32(0, 1000000).ToString("D6");
            DateTime expiry = DateTime.Now.AddMinutes(Data.OtpValidityMinutes);
            if (phone != "")
            {
                Otps[phone] = (code, expiry);
                gateway.LogInformation("SMS to {Phone}: {Code}", phone, code);
            }
            else
            {
                Otps[mail] = (code, expiry);
                gateway.LogInformation("Mail to {Mail}: {Code}", shownMail, code);
            }
        }

        // null when the code is right for that phone or e-mail, else the reason
        string CheckCode(string key, string code)
        {
            if (key == "" || !Otps.TryGetValue(key, out var otp) || otp.Code != (code ?? "").Trim())
            {
                return "Incorrect OTP code";
            }
            return otp.Expiry < DateTime.Now ? "The OTP code has expired" : null;
        }

        void Notify(Member member, string title, string content, string image)
        {
            Notices.Add(new Notice { Id = nextNoticeId++, MemberId = member.Id, Title = title, Content = content, Image = image ?? Data.Icon, Date = DateTime.Now });
        }

        string StationName(string id) => Data.Stations.FirstOrDefault(station => station.Id == id)?.Name ?? "";

        static string InternationalPhone(string phone) => "+95 " + phone.TrimStart('0');

        // ---- sign-in, OTP and accounts ----

        public object SignIn(string username, string password)
        {
            string name = (username ?? "").Trim();
            Member member = FindByPhone(CleanPhone(name)) ?? FindByMail(CleanMail(name));
            if (member == null || member.Password != (password ?? "").Trim())
            {
                return null;
            }
            return new
            {
                member = new { access_token = IssueToken(member), member_id = (long)member.Id, complete_profile_status = member.ProfileStatus, message = "Login Successfully" }
            };
        }

        public object SendSms(string phoneNo)
        {
            string phone = CleanPhone(phoneNo);
            if (phone.Length < 7 || !phone.StartsWith("959"))
            {
                return Answer(0, "Invalid phone number");
            }
            SendCode(phone, "", "");
            return Answer(1, "OTP has been sent");
        }

        public object SendMail(string mailTo)
        {
            string mail = CleanMail(mailTo);
            if (!mail.Contains('@') || mail.StartsWith("@") || mail.EndsWith("@"))
            {
                return Answer(0, "Invalid e-mail");
            }
            SendCode("", mail, mailTo.Trim());
            return Answer(1, "OTP has been sent");
        }

        public object CheckOtp(string phoneNo, string mail, string code)
        {
            string phone = CleanPhone(phoneNo);
            string error = CheckCode(phone != "" ? phone : CleanMail(mail), code);
            return new { status = error == null ? 1 : 0, messages = error ?? "OTP code is correct" };
        }

        public object Register(Body body)
        {
            string name = body.Text("LoginName"), password = body.Text("password");
            string phone = CleanPhone(body.Text("phone")), mail = CleanMail(body.Text("mail")), nrc = body.Text("NRC");
            string code = body.Text("otpcode");
            if (name == "" || password == "" || nrc == "")
            {
                return Answer(0, "Please fill in all required fields");
            }
            if (phone == "" && mail == "")
            {
                return Answer(0, "A phone number or an e-mail is needed");
            }
            if (FindByPhone(phone) != null)
            {
                return Answer(0, "This phone number is already registered");
            }
            if (FindByMail(mail) != null)
            {
                return Answer(0, "This e-mail is already registered");
            }
            if (FindByNrc(CleanNrc(nrc)) != null)
            {
                return Answer(0, "This NRC is already registered");
            }
            string verified = phone != "" && CheckCode(phone, code) == null ? phone : mail != "" && CheckCode(mail, code) == null ? mail : null;
            if (verified == null)
            {
                return Answer(0, CheckCode(phone != "" ? phone : mail, code));
            }
            Otps.Remove(verified);
            var member = new Member
            {
                Id = nextMemberId++, Name = name, Password = password, Phone = phone, Mail = mail == "" ? "" : body.Text("mail"), Nrc = nrc.Trim(),
                NrcType = body.Int("nrctype"), DateOfBirth = ParseDate(body.Text("date_of_birth"), DateTime.MinValue),
                Address = body.Text("address"), CustomerType = body.Int("customer_type"), DivisionId = body.Int("divisionid"),
                TownshipId = body.Int("townshipid"), IssueDate = DateTime.Now.Date, ProfileStatus = "no_need",
            };
            member.CardNo = "9501" + member.Id.ToString("D12");
            Members.Add(member);
            return Answer(1, "Register Successfully", new[] { new { itemID = 0, item = "", memberid = member.Id.ToString(), token = IssueToken(member) } });
        }

        public object ForgetPassword(string nrc)
        {
            Member member = FindByNrc(CleanNrc(nrc));
            if (member == null)
            {
                return Answer(0, "No member is registered with this NRC");
            }
            if (member.Phone == "" && CleanMail(member.Mail) == "")
            {
                return Answer(0, "This member has no phone number or e-mail");
            }
            SendCode(member.Phone, CleanMail(member.Mail), member.Mail.Trim());
            return Answer(1, "OTP has been sent", new[] { new { phone = member.Phone, email = member.Mail } });
        }

        public object ResetPassword(Body body)
        {
            string phone = CleanPhone(body.Text("phone")), mail = CleanMail(body.Text("mail"));
            Member member = phone != "" ? FindByPhone(phone) : FindByMail(mail);
            if (member == null)
            {
                return Answer(0, "No member is registered with this phone number or e-mail");
            }
            string key = phone != "" ? phone : mail;
            string error = CheckCode(key, body.Text("otpcode"));
            if (error != null)
            {
                return Answer(0, error);
            }
            if (body.Text("newpassword") == "")
            {
                return Answer(0, "Please enter the new password");
            }
            Otps.Remove(key);
            member.Password = body.Text("newpassword");
            return Answer(1, "Reset Password Successfully");
        }

        public object NewPassword(Member member, Body body)
        {
            if (member.Password != body.Text("oldpassword"))
            {
                return Answer(0, "The old password is incorrect");
            }
            if (body.Text("newpassword") == "")
            {
                return Answer(0, "Please enter the new password");
            }
            member.Password = body.Text("newpassword");
            return Answer(1, "Password Changed Successfully");
        }

        public object SaveMemberCardUser(Member member, string token, Body body)
        {
            string name = body.Text("LoginName"), nrc = body.Text("NRC");
            if (name == "" || nrc == "")
            {
                return Answer(0, "Please fill in all required fields");
            }
            Member other = FindByNrc(CleanNrc(nrc));
            if (other != null && other != member)
            {
                return Answer(0, "This NRC is already registered");
            }
            member.Name = name;
            member.Nrc = nrc;
            member.NrcType = body.Int("nrctype");
            member.DateOfBirth = ParseDate(body.Text("date_of_birth"), member.DateOfBirth);
            member.Address = body.Text("address");
            member.CustomerType = body.Int("customer_type");
            member.DivisionId = body.Int("divisionid");
            member.TownshipId = body.Int("townshipid");
            member.ProfileStatus = "no_need";
            return Answer(1, "Saved Successfully", new[] { new { itemID = 0, item = "", memberid = member.Id.ToString(), token } });
        }

        // ---- reference data ----

        public object Divisions() => Answer(1, "Success", Data.Divisions.Select(division => new { divisionid = division.Id, division_name = division.Name }).ToArray());

        public object Townships(int divisionId)
        {
            Division division = Data.Divisions.FirstOrDefault(item => item.Id == divisionId);
            return division == null
                ? Answer(0, "No such division")
                : Answer(1, "Success", division.Townships.Select(township => new { township_id = township.Id, township_name = township.Name }).ToArray());
        }

        public object CustomerTypes() => Answer(1, "Success", Data.CustomerTypes.Select(type => new { itemID = type.Id, item = type.Name, memberid = "", token = "" }).ToArray());

        public object Stations() => new
        {
            status = "success",
            station = Data.Stations.Select(station => new
            {
                stationid = station.Id, address = station.Address, addressmm = station.AddressMm, latitude = station.Lat, longitude = station.Lng,
                telephone = station.Phone, stationnamemm = station.NameMm, stationname = station.Name,
            }).ToArray(),
            lat = Data.City.Lat,
            longitude = Data.City.Lng,
        };

        public object News(string serverUrl)
        {
            const string render = "https://www.fuelmembers.example/fileResource/render/";
            return new
            {
                status = "success",
                newslist = Data.News.OrderByDescending(news => news.Created).Select(news => new
                {
                    @class = "News", id = news.Id, created = news.Created, description = news.Description, draft = false, image = news.Image,
                    mmdescription = news.Description, mmshortdescription = news.ShortDescription, mmtitle = news.MmTitle, modified = news.Created,
                    shortdescription = news.ShortDescription, title = news.Title, type = 1L,
                }).ToArray(),
                allnews_count = Data.News.Count,
                news_image = Data.News.ToDictionary(news => news.Id.ToString(), news => render + news.Image),
                news_date = Data.News.Max(news => news.Created).UtcDateTime,
                currentdate = DateTime.Now.ToString("yyyy-MM-dd"),
                serverurl = serverUrl,
            };
        }

        public object Csr() => new
        {
            status = "success",
            csrlist = Data.Csr.OrderByDescending(csr => csr.Modified).Select(csr => new
            {
                id = csr.Id, title = csr.Title, mmtitle = csr.MmTitle, description = csr.Description, mmdescription = csr.MmDescription, image = csr.Image, modified = csr.Modified,
            }).ToArray(),
        };

        public object TermsAndConditions() => new { status = 1, messages = "Success", data = new[] { new { description = Data.TermsHtml } } };

        public object Prices(int keywordId)
        {
            PriceKeyword chosen = Data.PriceKeywords.FirstOrDefault(keyword => keyword.Id == keywordId);
            return new
            {
                keywordInstance = Data.PriceKeywords.Select(keyword => new
                {
                    @class = "KeywordInstance", id = (object)keyword.Id, isactive = true, keywordid = (long)keyword.Id, keywordname = keyword.Name,
                    keywordnamemm = keyword.NameMm, keywordtype = keyword.Type, modifieddate = keyword.Modified, stationid = new { @class = "Station", id = (object)null },
                }).ToArray(),
                prices = chosen == null ? new Dictionary<string, object>() : chosen.Prices.ToDictionary(price => price.Key, price => (object)new { curPrice = price.Value }),
                gradeinstanceList = chosen == null
                    ? Array.Empty<object>()
                    : Data.Grades.Where(grade => chosen.Prices.ContainsKey(grade.Id.ToString())).Select(grade => (object)new { gradeid = grade.Id, gradename = grade.Name }).ToArray(),
            };
        }

        // ---- member data ----

        public object Dashboard(Member member)
        {
            DateTime expiry = member.IssueDate.AddYears(Data.CardValidityYears);
            return new
            {
                status = 1, messages = "Success", remark = "",
                data = new[]
                {
                    new
                    {
                        membercardno = member.CardNo, membername = member.Name, memberissuedate = member.IssueDate.ToString(IsoFormat),
                        expirydate = expiry.ToString(IsoFormat), validvisibility = expiry >= DateTime.Now.Date, totalrewardstars = member.TotalStars, photo = member.Photo,
                    }
                },
            };
        }

        public object PointExpiry(Member member)
        {
            var first = member.Batches.Where(batch => batch.Left > 0).GroupBy(batch => batch.Expiry.Date).OrderBy(group => group.Key).FirstOrDefault();
            string remark = first == null ? "" : $"{first.Sum(batch => batch.Left)} stars will expire on {first.Key.ToString("dd MMM yyyy", CultureInfo.InvariantCulture)}";
            return new { status = 1, messages = "Success", remark, data = Array.Empty<object>() };
        }

        public object Profile(Member member, string messages = "Success") => Answer(1, messages, new[]
        {
            new
            {
                name = member.Name, address = member.Address, divisionid = member.DivisionId, townshipid = member.TownshipId, nrc = member.Nrc,
                date_of_birth = member.DateOfBirth.ToString(IsoFormat), photo = member.Photo, phone = member.Phone, mail = member.Mail,
            }
        });

        public object UpdateProfile(Member member, Body body)
        {
            if (body.Text("LoginName") == "")
            {
                return Answer(0, "Please enter your name");
            }
            member.Name = body.Text("LoginName");
            member.Address = body.Text("address");
            member.DivisionId = body.Int("divisionid", member.DivisionId);
            member.TownshipId = body.Int("townshipid", member.TownshipId);
            return Profile(member, "Updated Successfully");
        }

        public object UploadPhoto(Member member, string photo, byte[] bytes)
        {
            string[] parts = (photo ?? "").Split('/');
            if (parts.Length != 2 || parts[0].Trim() != member.Id.ToString())
            {
                return Answer(0, "The photo does not belong to this member");
            }
            if (bytes == null || bytes.Length == 0)
            {
                return Answer(0, "No photo was sent");
            }
            string extension = parts[1].Trim().ToLowerInvariant();
            string name = member.Id + "." + (extension == "" ? "jpg" : extension);
            Photos[name] = bytes;
            member.Photo = name;
            return Answer(1, "Upload Successfully");
        }

        public object DownloadPhoto(Member member, string photo)
        {
            if (string.IsNullOrEmpty(photo) || photo != member.Photo || !Photos.TryGetValue(photo, out byte[] bytes))
            {
                return new { status = 0, messages = (string)null, profileimage = "" };   // the app keeps its default picture
            }
            return new { status = 1, messages = "Success", profileimage = Convert.ToBase64String(bytes) };
        }

        public object SaveContact(Member member, Body body)
        {
            if (body.Text("Message") == "")
            {
                return new { status = 0, messages = "Please write a message" };
            }
            Contacts.Add(new ContactMessage { MemberId = member.Id, Name = body.Text("Name"), Mail = body.Text("Mail"), Subject = body.Text("Subject"), Message = body.Text("Message"), Date = DateTime.Now });
            return new { status = 1, messages = "Your message has been sent" };
        }

        // ---- stars, gifts and redemptions ----

        public object CheckRedeemCode(Member member, string code)
        {
            string digits = new string((code ?? "").Where(char.IsDigit).ToArray());
            Voucher voucher = Data.Vouchers.FirstOrDefault(item => item.Code == digits);
            if (voucher == null)
            {
                return new { status = 0, messages = "This code is not valid" };
            }
            if (voucher.UsedBy != 0)
            {
                return new { status = 0, messages = "This code has already been used" };
            }
            voucher.UsedBy = member.Id;
            member.Batches.Add(new StarBatch { Left = voucher.Stars, Expiry = DateTime.Now.Date.AddMonths(Data.StarValidityMonths) });
            string station = StationName(voucher.StationId);
            Transactions.Add(new Transaction { MemberId = member.Id, Type = "Collect", Description = $"Voucher {voucher.Code}", StationName = station, Stars = voucher.Stars, Date = DateTime.Now });
            Notify(member, "Stars collected", $"You collected {voucher.Stars} stars at {station}. You now have {member.TotalStars} stars.", null);
            return new { status = 1, messages = $"{voucher.Stars} stars collected" };
        }

        public object Gifts(Member member) => Answer(1, "Success", new[]
        {
            new
            {
                you_have_stars = member.TotalStars,
                opportunitygit = Data.Gifts.Select(gift => new
                {
                    opportunityid = gift.Id, redeemtype = gift.Instant, git = gift.Name, validdate = (long)gift.ValidMonths, icon = gift.Icon, star_for_git = (long)gift.Stars,
                }).ToArray(),
            }
        });

        public object SaveRedeem(Member member, long giftId, string carNo)
        {
            Gift gift = Data.Gifts.FirstOrDefault(item => item.Id == giftId);
            carNo = (carNo ?? "").Trim();
            if (gift == null)
            {
                return new { status = 0L, messages = "This gift is not available" };
            }
            if (!gift.Instant && carNo == "")
            {
                return new { status = 0L, messages = "Please enter the car number" };
            }
            if (member.TotalStars < gift.Stars)
            {
                return new { status = 0L, messages = $"Not enough stars: {gift.Name} needs {gift.Stars} stars and you have {member.TotalStars}." };
            }
            int due = gift.Stars;
            foreach (StarBatch batch in member.Batches.OrderBy(item => item.Expiry))
            {
                int taken = Math.Min(due, batch.Left);
                batch.Left -= taken;
                due -= taken;
            }
            member.Batches.RemoveAll(batch => batch.Left == 0);
            var redemption = new Redemption { Id = nextRedeemId++, MemberId = member.Id, Gift = gift, Stars = gift.Stars, Date = DateTime.Now, CarNo = carNo, Pending = !gift.Instant };
            Redemptions.Add(redemption);
            Transactions.Add(new Transaction { MemberId = member.Id, Type = "Redeem", Description = gift.Name, StationName = "", Stars = gift.Stars, Date = redemption.Date });
            string content = $"You redeemed {gift.Name} for {gift.Stars} stars."
                + (redemption.Pending ? $" Show the car number {carNo} at a Harbor Fuels station to receive it." : "");
            Notify(member, "Gift redeemed", content, gift.Icon);
            return new { status = 1L, messages = redemption.Pending ? "Your redemption is pending" : "Redeemed Successfully" };
        }

        object PendingRow(Redemption redemption) => new
        {
            redeemid = redemption.Id, Git = redemption.Gift.Name, icon = redemption.Gift.Icon, star = (long)redemption.Stars,
            date = redemption.Date.ToString(IsoFormat), redeem_type = !redemption.Pending, carNo = redemption.CarNo,
        };

        public object PendingList(Member member) =>
            Answer(1, "Success", Redemptions.Where(item => item.MemberId == member.Id && item.Pending).OrderByDescending(item => item.Date).Select(PendingRow).ToArray());

        public object UpdateRedeem(Member member, long redeemId, string carNo)
        {
            Redemption redemption = Redemptions.FirstOrDefault(item => item.Id == redeemId && item.MemberId == member.Id && item.Pending);
            if (redemption == null)
            {
                return Answer(0, "No pending redemption with this id");
            }
            if (string.IsNullOrWhiteSpace(carNo))
            {
                return Answer(0, "Please enter the car number");
            }
            redemption.CarNo = carNo.Trim();
            return Answer(1, "Updated Successfully", new[] { PendingRow(redemption) });
        }

        public object RedeemHistory(Member member, string date)
        {
            DateTime? day = DayOf(date);
            var rows = Redemptions.Where(item => item.MemberId == member.Id && (day == null || item.Date.Date == day)).OrderByDescending(item => item.Date)
                .Select(item => new { Icon = item.Gift.Icon, Git = item.Gift.Name, stationname = "", redeem_star = item.Stars, date = item.Date.ToString(DateFormat) }).ToArray();
            return rows.Length == 0 ? Answer(0, "No redemption on this date") : Answer(1, "Success", rows);
        }

        public object TransactionHistory(Member member, string date)
        {
            DateTime? day = DayOf(date);
            var rows = Transactions.Where(item => item.MemberId == member.Id && (day == null || item.Date.Date == day)).OrderByDescending(item => item.Date)
                .Select(item => new { type = item.Type, description = item.Description, stationname = item.StationName, star = item.Stars, date = item.Date.ToString(DateFormat) }).ToArray();
            return rows.Length == 0 ? Answer(0, "No transaction on this date") : Answer(1, "Success", rows);
        }

        // ---- notifications ----

        IEnumerable<Notice> NoticesOf(Member member, string date)
        {
            DateTime? day = DayOf(date);
            return Notices.Where(item => item.MemberId == member.Id && (day == null || item.Date.Date <= day));
        }

        public object NotificationList(Member member, string date)
        {
            var notices = NoticesOf(member, date).OrderByDescending(item => item.Date).ToList();
            int unread = notices.Count(item => !item.Read);
            if (notices.Count == 0)
            {
                return new { status = 0L, messages = "No New Notifications", data = (object)null, membercount = 0 };
            }
            var rows = notices.Select(item => new { NotiID = item.Id, Title = item.Title, Content = item.Content, Date = item.Date.ToString(DateFormat), Readnoti = item.Read }).ToArray();
            return new { status = 1L, messages = "Success", data = (object)rows, membercount = unread };
        }

        public object NotificationDetail(Member member, int notiId)
        {
            Notice notice = Notices.FirstOrDefault(item => item.Id == notiId && item.MemberId == member.Id);
            if (notice == null)
            {
                return Answer(0, "Notification not found");
            }
            notice.Read = true;
            return Answer(1, "Success", new[] { new { Title = notice.Title, Content = notice.Content, Date = notice.Date.ToString(DateFormat), Image = notice.Image } });
        }

        public object NotificationCount(Member member, string date) =>
            new { status = 1L, messages = "Success", data = Array.Empty<object>(), membercount = NoticesOf(member, date).Count(item => !item.Read) };

        // ---- places search (Google Places JSON) ----

        static double Distance(double lat1, double lng1, double lat2, double lng2)
        {
            double toRadians = Math.PI / 180;
            double dLat = (lat2 - lat1) * toRadians, dLng = (lng2 - lng1) * toRadians;
            double a = Math.Pow(Math.Sin(dLat / 2), 2) + Math.Cos(lat1 * toRadians) * Math.Cos(lat2 * toRadians) * Math.Pow(Math.Sin(dLng / 2), 2);
            return 2 * 6371000 * Math.Asin(Math.Sqrt(a));
        }

        static string PlaceId(Station station) => "harbor-station-" + station.Id;

        static object Place(Station station, bool details)
        {
            var location = new { lat = station.Lat, lng = station.Lng };
            var types = new[] { "gas_station", "point_of_interest", "establishment" };
            if (!details)
            {
                return new { name = station.Name, place_id = PlaceId(station), geometry = new { location }, vicinity = station.Address, types };
            }
            // Google's details result can carry more fields than these, such as
            // address_components, opening_hours and url. This stub returns only the fields listed
            // here.
            return new
            {
                name = station.Name, place_id = PlaceId(station), geometry = new { location }, vicinity = station.Address, types,
                formatted_address = station.Address, formatted_phone_number = station.Phone, international_phone_number = InternationalPhone(station.Phone),
            };
        }

        /// <summary>
        /// Google ranks Nearby Search results by prominence unless rankby=distance is sent, and it
        /// gives at most 20 results per page with a next_page_token. This stub always sorts by
        /// distance and returns every match in one page with no token.
        /// </summary>
        public object NearbySearch(double lat, double lng, double radius, string type, string keyword)
        {
            // The keyword is matched only as a substring of the station name here, while Google
            // matches it against all the content it has indexed for a place.
            var found = Data.Stations
                .Where(station => string.IsNullOrEmpty(type) || type == "gas_station")
                .Where(station => string.IsNullOrEmpty(keyword) || station.Name.Contains(keyword, StringComparison.OrdinalIgnoreCase))
                .Select(station => (station, meters: Distance(lat, lng, station.Lat, station.Lng)))
                .Where(item => item.meters <= radius)
                .OrderBy(item => item.meters)
                .Select(item => Place(item.station, false))
                .ToArray();
            return new { html_attributions = Array.Empty<object>(), results = found, status = found.Length == 0 ? "ZERO_RESULTS" : "OK" };
        }

        public object PlaceDetails(string placeId)
        {
            Station station = Data.Stations.FirstOrDefault(item => PlaceId(item) == placeId);
            return station == null
                ? new { html_attributions = Array.Empty<object>(), status = "NOT_FOUND" }
                : (object)new { html_attributions = Array.Empty<object>(), result = Place(station, true), status = "OK" };
        }
    }
}
