// Stands in for the game's servers: the settings' API (table themes, card decks and backs, chat colours,
// avatars, change of password, e-mail binding by a one-time code), seeded from data/settings.json, and the
// career statistics computed from the hands the dealer dealt (as the table popups record them).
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
            /// <summary>The career's game type (the page's FilterSubType) of each table's GameID.</summary>
            public Dictionary<string, string> CareerGameTypes { get; set; } = new Dictionary<string, string>();
        }

        /// <summary>The user's part in one hand the dealer dealt, read from the hand's recorded actions.</summary>
        sealed class CareerHand
        {
            public DateTime Start; public string GameType, Sessionid; public double Balance;
            public bool VPIP, PFR, Bet3, CBet, Showdown, ShowdownWin;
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

        /// <summary>The user's finished hands at the tables (a hand is finished once it has a winner).</summary>
        List<CareerHand> CareerHands(Account account)
        {
            var mine = new List<CareerHand>();
            List<GameTableState> tables;
            lock (gameTables) tables = gameTables.Values.ToList();
            foreach (var t in tables)
                lock (t)
                {
                    List<PlayedHand> hands;
                    lock (handsAtTable) hands = handsAtTable.TryGetValue(t.Id, out var list) ? list.ToList() : new List<PlayedHand>();
                    foreach (var h in hands.Where(h => h.Winners.Count > 0 && h.Cards.ContainsKey(account.UserEmail)))
                    {
                        bool Mine(JToken a) => (string)a["Nickname"] == account.UserName;
                        bool Raise(JToken a) => new[] { "BET", "RAISE", "ALLIN" }.Contains((string)a["ActionType"]);
                        var acts = h.Actions.Where(Mine).ToList();
                        var preflop = h.Actions.Where(a => (string)a["Round"] == "PreFlopS").ToList();
                        var folded = h.Actions.Where(a => (string)a["ActionType"] == "FOLD").Select(a => (string)a["Nickname"]).ToList();
                        bool showdown = !folded.Contains(account.UserName) && h.Names.Count - folded.Distinct().Count() > 1;
                        mine.Add(new CareerHand
                        {
                            Start = DateTime.Parse(h.Start, CultureInfo.InvariantCulture),
                            GameType = settingsData.CareerGameTypes.TryGetValue(t.GameID ?? "", out var type) ? type : "",
                            Sessionid = t.Session.ToString(CultureInfo.InvariantCulture),
                            // His chips after his last action (a win included) less those before his first (the credit left plus the bet).
                            Balance = acts.Count == 0 ? 0 : (double)acts.Last()["PlayerCurrentCredit"] - (double)acts[0]["PlayerCurrentCredit"] - (double)acts[0]["ActionAmount"],
                            VPIP = preflop.Any(a => Mine(a) && (Raise(a) || (string)a["ActionType"] == "CALL")),
                            PFR = preflop.Any(a => Mine(a) && Raise(a)),
                            Bet3 = preflop.Where(Raise).Skip(1).Any(Mine),
                            CBet = preflop.LastOrDefault(Raise) is JToken raiser && Mine(raiser) && h.Actions.Any(a => Mine(a) && (string)a["Round"] == "FlopS" && Raise(a)),
                            Showdown = showdown,
                            ShowdownWin = showdown && h.Winners.Contains(account.UserEmail),
                        });
                    }
                }
            return mine;
        }

        /// <summary>
        /// The career figures of one game type (FilterSubType) over the report's days (RptStartDate to RptEndDate,
        /// MM/dd/yyyy, both included), from the hands the user played: his sessions (a table's session), their totals
        /// and rates, and the balance per day of the graph's days.
        /// </summary>
        object GetCareerTabData(JObject b)
        {
            var account = AccountOf(b);
            if (account == null) return Fail("Unknown player.");
            string gameType = (string)b["FilterSubType"] ?? "";
            var mine = CareerHands(account).Where(h => h.GameType == gameType).ToList();
            DateTime start = ReportDate(b, "RptStartDate"), end = ReportDate(b, "RptEndDate");
            DateTime graphStart = ReportDate(b, "RptGraphStartDate"), graphEnd = ReportDate(b, "RptGraphEndDate");
            var hands = mine.Where(h => h.Start.Date >= start && h.Start.Date <= end).ToList();
            var sessions = hands.GroupBy(h => h.Sessionid).Select(g => new { StartDate = g.Min(h => h.Start), Sessionid = g.Key, HandsCount = g.Count(), Balance = g.Sum(h => h.Balance) })
                .OrderByDescending(s => s.StartDate).ToList();
            int showdowns = hands.Count(h => h.Showdown);
            return new
            {
                Status = true,
                TotalGames = sessions.Count,
                TotalWinner = sessions.Count(s => s.Balance > 0),
                TotalHands = hands.Count,
                VPIP = Percent(hands.Count(h => h.VPIP), hands.Count),
                PFR = Percent(hands.Count(h => h.PFR), hands.Count),
                WTSD = Percent(showdowns, hands.Count),
                WSSD = Percent(hands.Count(h => h.ShowdownWin), showdowns),
                BET3 = Percent(hands.Count(h => h.Bet3), hands.Count),
                CBET = Percent(hands.Count(h => h.CBet), hands.Count),
                CareerClubGameList = sessions,
                CareerGraphDataList = mine.Where(h => h.Start.Date >= graphStart && h.Start.Date <= graphEnd)
                    .GroupBy(h => h.Start.Date).OrderBy(g => g.Key).Select(g => new { GameDate = g.Key, Balance = g.Sum(h => h.Balance) })
            };
        }
    }
}
