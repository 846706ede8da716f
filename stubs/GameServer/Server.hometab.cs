// Stands in for the game's servers: what the home tab asks for (notification banner, daily login rewards),
// from data/hometab.json; its rewards page (GetRewards) is served with the cash lobby's calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace BriteNo.GameServer
{
    public partial class Server
    {
        JObject homeTab;
        // UserIds whose daily login reward of this login has been credited
        readonly HashSet<int> dailyRewardsTaken = new HashSet<int>();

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
        /// Credits the reward of the player's login day, once while the server runs: the amount must be that day's
        /// reward of the skin. The client then asks CREDITINFO for the new balance.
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
            lock (dailyRewardsTaken)
            {
                if (!dailyRewardsTaken.Add(userId)) return Fail("Today's reward has already been collected.");
            }
            lock (account) account.PlayerChip += chips;
            return new { Status = true, Message = "Daily reward credited.", PlayerChip = account.PlayerChip };
        }
    }
}
