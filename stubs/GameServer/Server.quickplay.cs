// Stands in for the game's servers: quick play (a ring table with a free seat at the player's stakes) and private
// home games (HomeGameTable creates one with the chosen stakes, buy-in range and time; JOINTBL serves it; JoinPrivateTable finds it by id).
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace BriteNo.GameServer
{
    public partial class Server
    {
        readonly List<JObject> homeTables = new List<JObject>();

        void AddquickplayMethods()
        {
            // Of the player's money's open tables with a free seat, the highest stakes whose minimum buy-in the chips cover; null when none.
            ApiMethods["QuickPlayNow"] = b => RingTables().Where(t => SameMoney(b, (string)t["MoneyType"]) && !(bool)t["IsPassword"]
                                                 && Players(t) < (int)t["Maxplayers"] && (double)t["Min_Limit"] <= ((double?)b["PlayerChips"] ?? 0))
                                             .OrderByDescending(t => (double)t["BigBlind"]).Select(WithServer).FirstOrDefault();
            ApiMethods["HomeGameTable"] = HomeGameTable;
            ApiMethods["JoinPrivateTable"] = b =>
            {
                lock (homeTables) return homeTables.Where(t => (string)t["tableid"] == (string)b["TableId"]).Select(WithServer).FirstOrDefault();
            };
        }

        /// <summary>A nine-seat hold'em table of the player's money; the buy-in range is in big blinds.</summary>
        object HomeGameTable(JObject b)
        {
            string blinds = (string)b["Blinds"] ?? "1/2";
            double bb = double.Parse(blinds.Split('/')[1], System.Globalization.CultureInfo.InvariantCulture);
            lock (homeTables)
            {
                var t = new JObject
                {
                    ["tableid"] = (9001 + homeTables.Count).ToString(), ["TableName"] = b["TableName"], ["GameID"] = "1", ["GameName"] = "NLH",
                    ["ShowGameType"] = "NLH", ["GameTableType"] = "TX", ["StakeType"] = "NL", ["GameSpeed"] = "N", ["Maxplayers"] = "9",
                    ["TotalPlayers"] = "0", ["SmallBlind"] = blinds.Split('/')[0], ["BigBlind"] = blinds.Split('/')[1], ["Blinds"] = blinds,
                    ["StakeAmt"] = blinds, ["Min_Limit"] = Account.Num(bb * ((double?)b["MinLimit"] ?? 20)), ["Max_Limit"] = Account.Num(bb * ((double?)b["MaxLimit"] ?? 500)),
                    ["TotalTime"] = b["TotalTime"], ["MoneyType"] = IsPlayMoneyPlayer(b) ? "P" : "R", ["UserId"] = b["UserId"], ["IsPassword"] = false,
                };
                homeTables.Add(t);
                return WithServer(t);
            }
        }
    }
}
