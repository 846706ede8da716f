// Stands in for the game's servers: the settings' API (table themes, card decks and backs, chat colours,
// avatars, change of password, e-mail binding by a one-time code) and the career statistics computed
// from the players' sessions, seeded from data/settings.json.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace BriteNo.GameServer
{
    public partial class Server
    {
        class SettingsData
        {
            public List<JObject> Themes { get; set; } = new List<JObject>();
            public List<JObject> ChatColors { get; set; } = new List<JObject>();
            public List<string> Avatars { get; set; } = new List<string>();
            public List<CareerSession> Sessions { get; set; } = new List<CareerSession>();
        }
        /// <summary>A session the player played: DaysAgo/Hour place it before today; the counts feed the career figures.</summary>
        public class CareerSession
        {
            public int UserId { get; set; }
            public string GameType { get; set; }
            public string Sessionid { get; set; }
            public int DaysAgo { get; set; }
            public int Hour { get; set; }
            public int HandsCount { get; set; }
            public double Balance { get; set; }
            public int VPIPHands { get; set; }
            public int PFRHands { get; set; }
            public int ShowdownHands { get; set; }
            public int ShowdownWins { get; set; }
            public int Bet3Hands { get; set; }
            public int CBetHands { get; set; }
            public DateTime StartDate => DateTime.Today.AddDays(-DaysAgo).AddHours(Hour);
        }

        SettingsData settingsData;
        readonly Dictionary<int, (string Email, string OTP)> emailOTPs = new Dictionary<int, (string, string)>();
        readonly Dictionary<int, byte[]> uploadedAvatars = new Dictionary<int, byte[]>();
        readonly Random otpRandom = new Random();

        void AddsettingsMethods()
        {
            settingsData = ReadJson<SettingsData>("settings.json") ?? new SettingsData();
            ApiMethods["GetThemeList"] = b => settingsData.Themes.Where(t => (string)t["ThemeType"] == (string)b["ThemeType"])
                .Select(t => Localised(t, Lang(b))).ToList();
            ApiMethods["GetChatColorList"] = b => settingsData.ChatColors.Where(c => (string)c["ColorType"] == (string)b["ColorType"])
                .Select(c => new { SoundID = (string)c["SoundID"], BackColor = (string)c["BackColor"] }).ToList();
            ApiMethods["SavePlayerAvatar"] = SavePlayerAvatar;
            ApiMethods["UploadProfileImage"] = UploadProfileImage;
            ApiMethods["ChangePassword"] = ChangePassword;
            ApiMethods["SendEmailOTP"] = SendEmailOTP;
            ApiMethods["VerifyEmailOTP"] = VerifyEmailOTP;
            ApiMethods["GetCareerTabData"] = GetCareerTabData;
        }

        /// <summary>A theme entry with its display name in the player's language ("Names": {"en": …}).</summary>
        static JObject Localised(JObject theme, string lang)
        {
            var copy = (JObject)theme.DeepClone();
            var names = copy["Names"] as JObject;
            copy.Remove("Names");
            string nameKey = (string)copy["ThemeType"] == "TABLE" ? "TableDisplayName" : (string)copy["ThemeType"] == "FACECARD" ? "CardDisplayName" : "BackCardDisplayName";
            copy[nameKey] = names == null ? "" : (string)(names[lang] ?? names["en"]);
            return copy;
        }

        object SavePlayerAvatar(JObject b)
        {
            var account = AccountOf(b);
            if (account == null) return Fail("Unknown player.");
            string avatar = (string)b["AvatarName"] ?? "";
            if (!settingsData.Avatars.Contains(avatar)) return Fail("Choose one of the avatars.");
            account.ProfileImageSource = avatar;
            return new { Status = true, Message = "Avatar saved.", account.ProfileImageSource };
        }

        object UploadProfileImage(JObject b)
        {
            var account = AccountOf(b);
            if (account == null) return Fail("Unknown player.");
            byte[] image;
            try { image = Convert.FromBase64String((string)b["ProfileImage"] ?? ""); }
            catch (FormatException) { return Fail("The picture could not be read."); }
            if (image.Length == 0) return Fail("The picture could not be read.");
            if (image.Length > 2 * 1024 * 1024) return Fail("The picture may be 2 MB at most.");
            lock (uploadedAvatars) uploadedAvatars[account.UserId] = image;
            account.ProfileImageSource = "UploadedAvatar" + account.UserId;
            return new { Status = true, Message = "Avatar saved.", account.ProfileImageSource };
        }

        object ChangePassword(JObject b)
        {
            var account = AccountOf(b);
            if (account == null) return Fail("Unknown player.");
            string oldPassword = (string)b["OldPassword"] ?? "", newPassword = (string)b["NewPassword"] ?? "";
            if (oldPassword != account.Password) return Fail("The old password is wrong.");
            if (newPassword.Length < 6) return Fail("The password must be at least 6 characters long.");
            if (newPassword == oldPassword) return Fail("The new password is the old one.");
            account.Password = newPassword;
            return new { Status = true, Message = "Your password was changed." };
        }

        /// <summary>The code last sent to the player's e-mail and not used yet, or null (what the player reads in the e-mail).</summary>
        public string EmailOTPOf(int userId)
        {
            lock (emailOTPs) return emailOTPs.TryGetValue(userId, out var sent) ? sent.OTP : null;
        }

        object SendEmailOTP(JObject b)
        {
            var account = AccountOf(b);
            if (account == null) return Fail("Unknown player.");
            string email = ((string)b["EmailId"] ?? "").Trim();
            if (!email.Contains("@") || email.StartsWith("@") || email.EndsWith("@")) return Fail("Enter a valid e-mail address.");
            if (Accounts.Any(x => x != account && x.IsEmailVerified && string.Equals(x.EmailId, email, StringComparison.OrdinalIgnoreCase)))
                return Fail("This e-mail address is already registered.");
            string otp;
            lock (emailOTPs) emailOTPs[account.UserId] = (email, otp = otpRandom.Next(100000, 1000000).ToString(CultureInfo.InvariantCulture));
            Record("EMAIL " + email + " verification code " + otp);
            return new { Status = true, Message = "A verification code was sent to " + email + "." };
        }

        object VerifyEmailOTP(JObject b)
        {
            var account = AccountOf(b);
            if (account == null) return Fail("Unknown player.");
            string email = ((string)b["EmailId"] ?? "").Trim(), otp = ((string)b["OTP"] ?? "").Trim();
            lock (emailOTPs)
            {
                if (!emailOTPs.TryGetValue(account.UserId, out var sent) || !string.Equals(sent.Email, email, StringComparison.OrdinalIgnoreCase))
                    return Fail("Send a verification code to this e-mail address first.");
                if (sent.OTP != otp) return Fail("The verification code is wrong.");
                emailOTPs.Remove(account.UserId);
            }
            account.EmailId = email;
            account.IsEmailVerified = true;
            return new { Status = true, Message = "Your e-mail address is verified." };
        }

        static DateTime ReportDate(JObject b, string field)
        {
            return DateTime.TryParseExact((string)b[field] ?? "", "MM/dd/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date) ? date : DateTime.Today;
        }

        static double Percent(int part, int whole) => whole == 0 ? 0 : Math.Round(100.0 * part / whole, 1);

        /// <summary>
        /// The career figures of one game type (FilterSubType) over the report's days (RptStartDate to RptEndDate,
        /// MM/dd/yyyy, both included): the sessions, their totals and rates, and the balance per day of the graph's days.
        /// </summary>
        object GetCareerTabData(JObject b)
        {
            var account = AccountOf(b);
            if (account == null) return Fail("Unknown player.");
            string gameType = (string)b["FilterSubType"] ?? "";
            var mine = settingsData.Sessions.Where(s => s.UserId == account.UserId && s.GameType == gameType).ToList();
            DateTime start = ReportDate(b, "RptStartDate"), end = ReportDate(b, "RptEndDate");
            DateTime graphStart = ReportDate(b, "RptGraphStartDate"), graphEnd = ReportDate(b, "RptGraphEndDate");
            var sessions = mine.Where(s => s.StartDate.Date >= start && s.StartDate.Date <= end).OrderByDescending(s => s.StartDate).ToList();
            int hands = sessions.Sum(s => s.HandsCount), showdowns = sessions.Sum(s => s.ShowdownHands);
            return new
            {
                Status = true,
                TotalGames = sessions.Count,
                TotalWinner = sessions.Count(s => s.Balance > 0),
                TotalHands = hands,
                VPIP = Percent(sessions.Sum(s => s.VPIPHands), hands),
                PFR = Percent(sessions.Sum(s => s.PFRHands), hands),
                WTSD = Percent(showdowns, hands),
                WSSD = Percent(sessions.Sum(s => s.ShowdownWins), showdowns),
                BET3 = Percent(sessions.Sum(s => s.Bet3Hands), hands),
                CBET = Percent(sessions.Sum(s => s.CBetHands), hands),
                CareerClubGameList = sessions.Select(s => new { s.StartDate, s.Sessionid, s.HandsCount, s.Balance }),
                CareerGraphDataList = mine.Where(s => s.StartDate.Date >= graphStart && s.StartDate.Date <= graphEnd)
                    .GroupBy(s => s.StartDate.Date).OrderBy(g => g.Key).Select(g => new { GameDate = g.Key, Balance = g.Sum(s => s.Balance) })
            };
        }
    }
}
