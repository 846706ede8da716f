// Stands in for the game's servers: what the home tab asks for (notification banner, daily login rewards, the web
// banners' pages), from data/hometab.json; its rewards page (GetRewards) is served with the cash lobby's calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using Newtonsoft.Json.Linq;

namespace BriteNo.GameServer
{
    public partial class Server
    {
        JObject homeTab;

        void AddhometabMethods()
        {
            homeTab = ReadJson<JObject>("hometab.json") ?? new JObject();
            ApiMethods["GetNotificationBanner"] = GetNotificationBanner;
            ApiMethods["GetDailyLoginRewardsList"] = GetDailyLoginRewardsList;
            ApiMethods["SaveDailyRewardsChips"] = SaveDailyRewardsChips;
        }

        IEnumerable<JObject> OfSkin(string list, JObject body) =>
            ((JArray)homeTab[list] ?? new JArray()).OfType<JObject>().Where(o => (int?)o["SkinId"] == ((int?)body["SkinId"] ?? 1));

        /// <summary>The skin's latest banner, or null when it has none.</summary>
        object GetNotificationBanner(JObject body)
        {
            var banner = OfSkin("NotificationBanners", body).LastOrDefault();
            return banner == null ? null : new { Title = (string)banner["Title"], Message = (string)banner["Message"], BannerImage = (string)banner["BannerImage"] };
        }

        object GetDailyLoginRewardsList(JObject body) =>
            new { ObjRewardsList = OfSkin("DailyLoginRewards", body).Select(d => new { Day = (string)d["Day"], Chips = (string)d["Chips"], ChipImage = (string)d["ChipImage"] }).ToList() };

        /// <summary>
        /// Credits the reward of the player's login day, once a day: the day must follow the account's streak (LoginDay
        /// -1: day 1, n: day n + 1, 0: today's is taken) and the amount must be that day's reward of the skin. The day is
        /// then taken (LoginDay 0; the stand-in's day does not turn), so a second claim or a new log-in the same day gets
        /// nothing. The client then asks CREDITINFO for the new balance.
        /// </summary>
        object SaveDailyRewardsChips(JObject body)
        {
            int userId = (int?)body["ToID"] ?? 0;
            var account = Accounts.FirstOrDefault(a => a.UserId == userId);
            if (account == null) return Fail("Unknown player.");
            var day = OfSkin("DailyLoginRewards", body).FirstOrDefault(d => (string)d["Day"] == ((string)body["LoginDay"] ?? "").Trim());
            if (day == null) return Fail("There is no reward for this login day.");
            double chips = double.Parse((string)day["Chips"], CultureInfo.InvariantCulture);
            if (Math.Abs(((double?)body["CreditAmount"] ?? 0) - chips) > 0.001) return Fail("The amount is not this day's reward.");
            lock (account)
            {
                if (account.LoginDay == 0) return Fail("Today's reward has already been collected.");
                if ((string)day["Day"] != (account.LoginDay < 0 ? 1 : account.LoginDay + 1).ToString()) return Fail("This is not the player's login day.");
                account.PlayerChip += chips;
                account.LoginDay = 0;
            }
            return new { Status = true, Message = "Daily reward credited.", PlayerChip = account.PlayerChip };
        }

        /// <summary>The home screen's web banners (GET BaseURL + "APP/mobile/&lt;banner&gt;.asp") and the default rewards page (BaseURL + "/app/rewards.asp"): a plain page with its text.</summary>
        (int status, string contentType, string body) WebBannerPage(string path)
        {
            Record($"PAGE {path}");
            string text = (string)homeTab["WebBanners"]?[path.Substring("/api/".Length)];
            if (text == null) return (404, "text/html", "<!DOCTYPE html>\n<html><head><title>Not found</title></head><body><h1>Not found</h1></body></html>\n");
            return (200, "text/html", $"<!DOCTYPE html>\n<html><head><meta charset=\"utf-8\"></head>\n<body style=\"background-color:#0A0A0A;color:white\"><p>{WebUtility.HtmlEncode(text)}</p></body></html>\n");
        }
    }
}
