// Stands in for the game's servers: the cash-game lobby's API (ring tables by filter, the home tab's
// tournaments, the player's active tables and their count, banners, rewards, the player's e-mail), from data/cashlobby.json.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace BriteNo.GameServer
{
    public partial class Server
    {
        JObject cashLobby;

        void AddcashlobbyMethods()
        {
            cashLobby = ReadJson<JObject>("cashlobby.json") ?? new JObject();
            ApiMethods["GetRingGameTablesNew"] = GetRingGameTablesNew;
            ApiMethods["GetMyActiveTableData"] = GetMyActiveTableData;
            ApiMethods["ActiveTblListCount"] = b => ((JArray)GetMyActiveTableData(b)["TableListAll"]).Count(t => !(bool)t["IsWatcher"])
                                                    + ((JArray)GetMyActiveTableData(b)["MTTList"]).Count;
            ApiMethods["GetBannerList"] = b => new JObject { ["Banners"] = cashLobby["Banners"]?[Skin(b)] ?? new JArray() };
            ApiMethods["GetRewards"] = b =>
            {
                // The seed names the page; the link is to this server's own page of that name.
                var rewards = cashLobby["Rewards"]?[Skin(b)]?.DeepClone();
                if (rewards != null) rewards["PageLink"] = $"http://127.0.0.1:{HttpPort}/pages/{rewards["PageLink"]}";
                return rewards;
            };
            ApiMethods["GetMyEmailID"] = b =>
            {
                int id = (int?)(b["UserId"] ?? b["PlayerID"]) ?? 0;
                lock (accounts) return new JObject { ["EmailID"] = accounts.FirstOrDefault(a => a.UserId == id)?.EmailId ?? "" };
            };
        }

        IEnumerable<JObject> RingTables() => (cashLobby["RingTables"] as JArray ?? new JArray()).Cast<JObject>();
        static string Skin(JObject b) => (string)(b["SkinID"] ?? b["SkinId"]) ?? "1";
        bool IsPlayMoneyPlayer(JObject b)
        {
            int id = (int?)(b["UserId"] ?? b["PlayerID"]) ?? 0;
            lock (accounts) return accounts.FirstOrDefault(a => a.UserId == id)?.IsPlayMoney ?? false;
        }
        bool SameMoney(JObject b, string moneyType) => (moneyType == "P") == IsPlayMoneyPlayer(b);

        /// <summary>A copy of a table with its table server (this server's socket port) and the players seated there now.</summary>
        JObject WithServer(JObject table)
        {
            var copy = (JObject)table.DeepClone();
            copy["TableServer"] = "127.0.0.1:" + SocketPort;
            copy["TotalPlayers"] = Players(table).ToString();
            return copy;
        }

        /// <summary>The players seated at the table on the table server; none before anyone opened it.</summary>
        int Players(JObject table)
        {
            GameTableState g;
            lock (gameTables) gameTables.TryGetValue((string)table["tableid"], out g);
            if (g == null) return 0;
            lock (g) return g.Taken.Count();
        }

        /// <summary>The ring tables that pass every filter the lobby sent; an empty list means "any".</summary>
        object GetRingGameTablesNew(JObject b)
        {
            bool On(string field) => string.Equals((string)b[field], "True", StringComparison.OrdinalIgnoreCase);
            bool Any(string field, string value)
            {
                var list = (b[field] as JArray)?.Select(v => (string)v).ToList();
                return list == null || list.Count == 0 || list.Contains(value, StringComparer.OrdinalIgnoreCase);
            }
            string money = (string)b["MoneyType"] ?? "R";
            var tables = RingTables().Where(t =>
                (string)t["MoneyType"] == money
                && Any("GameTableType", (string)t["GameTableType"]) && Any("GameSpeed", (string)t["GameSpeed"])
                && Any("Limit", (string)t["StakeType"]) && Any("Players", (string)t["Maxplayers"]) && Any("Stakes", (string)t["Stakes"])
                && (!On("HF") || Players(t) < (int)t["Maxplayers"])
                && (!On("HE") || Players(t) > 0)
                && (!On("PT") || (bool)t["IsPassword"])
                && (!On("Anonym") || (bool)t["IsAnonymous"])
                && (!On("BB") || (bool)t["IsBadBeatJackpot"]));
            return new JObject { ["RingGameTables"] = new JArray(tables.Select(WithServer)) };
        }

        /// <summary>The player's seats and watched tables and the running tournaments they play.</summary>
        JObject GetMyActiveTableData(JObject b)
        {
            int user = (int?)b["UserId"] ?? 0;
            // The ring and home tables where the player sits, or watches, on the table server now.
            string email; lock (accounts) email = accounts.FirstOrDefault(a => a.UserId == user)?.UserEmail;
            List<GameTableState> open; lock (gameTables) open = gameTables.Values.ToList();
            var seats = new List<(string id, bool watcher)>();
            foreach (var g in open)
                lock (g)
                {
                    if (g.Taken.Any(s => s.Email == email)) seats.Add((g.Id, false));
                    else if (g.Watchers.Any(w => !w.IsClosed && w.Account?.UserId == user)) seats.Add((g.Id, true));
                }
            List<JObject> known; lock (homeTables) known = RingTables().Concat(homeTables).ToList();
            var tables = seats.Select(s => known.FirstOrDefault(t => (string)t["tableid"] == s.id) is JObject t
                                           ? WithServer(t).Also(c => c["IsWatcher"] = s.watcher) : null).Where(t => t != null);
            // The running tournaments where the player holds a seat.
            List<GameTableState> running; lock (tourneyTables) running = tourneyTables.Values.ToList();
            var mtts = running.Where(g => { lock (g) return SeatOf(g, email) != null; }).Select(g => new JObject
            {
                ["TournamentID"] = (int)g.Tourney["TourID"], ["TournamentName"] = g.Tourney["TourName"], ["TournamentType"] = g.Tourney["TourType"],
                ["GameID"] = g.Tourney["GameID"], ["GameType"] = g.Tourney["GameType"], ["tableid"] = g.Id, ["TableName"] = g.Tourney["TourName"],
                ["MoneyType"] = g.Tourney["MoneyType"], ["Limit"] = g.Tourney["StakeType"], ["Maxplayers"] = g.Tourney["Maxplayers"], ["IP"] = "127.0.0.1",
                ["Port"] = SocketPort, ["CurrentLevel"] = CurrentLevel(g.Tourney), ["LevelTime"] = g.Tourney["LevelTime"], ["StartDate"] = g.Tourney["StartAndTime"],
                ["ReBuyChips"] = g.Tourney["StartChips"].ToString(), ["AddonChips"] = g.Tourney["StartChips"].ToString(),
            });
            return new JObject { ["TableListAll"] = new JArray(tables), ["MTTList"] = new JArray(mtts) };
        }
    }

    static class JObjectExtensions
    {
        public static JObject Also(this JObject o, Action<JObject> change) { change(o); return o; }
    }
}
