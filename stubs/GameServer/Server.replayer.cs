// Stands in for the game's servers: the hand replayer's web API (the game list of its filter, and the recorded hands
// of a player, GetHandVisualizerData: the seed hands of data/replayer.json and the hands the dealer dealt here).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace BriteNo.GameServer
{
    public partial class Server
    {
        JObject replayerData;
        long lastHandId;   // the dealt hands are numbered on from the seed hands

        void AddreplayerMethods()
        {
            replayerData = ReadJson<JObject>("replayer.json") ?? new JObject();
            lastHandId = replayerData["Hands"]?.Max(h => (long?)h["HandID"]) ?? 0;
            ApiMethods["GetGameList"] = body => new { ObjGameListDetails = replayerData["Games"] ?? new JArray() };
            ApiMethods["GetHandVisualizerData"] = GetHandVisualizerData;
        }

        /// <summary>The hands the user played (with the filter's skin), by date range, game (0 = all), won/lost (neither = all)
        /// and, when SessionId/TableId are above 0, of that table session only; the newest first.</summary>
        object GetHandVisualizerData(JObject body)
        {
            int userId = (int?)body["UserId"] ?? 0, skinId = (int?)body["SkinID"] ?? 0, gameId = (int?)body["GameID"] ?? 0;
            int sessionId = (int?)body["SessionId"] ?? 0, tableId = (int?)body["TableId"] ?? 0;
            bool won = (bool?)body["WonHands"] ?? false, lost = (bool?)body["LostHands"] ?? false;
            string email = Accounts.FirstOrDefault(a => a.UserId == userId)?.UserEmail;
            DateTime? from = ParseDate((string)body["StartDate"]), to = ParseDate((string)body["EndDate"]);
            var hands = ((JArray)replayerData["Hands"] ?? new JArray()).OfType<JObject>().Concat(DealtHands()).Where(h =>
            {
                DateTime played = (DateTime)h["Played"];
                bool iWon = (int)h["WinnerUserId"] == userId;
                return h["UserIds"].Values<int>().Contains(userId)
                    && (skinId == 0 || (int)h["SkinID"] == skinId)
                    && (gameId == 0 || (string)h["GameID"] == gameId.ToString())
                    && (from == null || played.Date >= from) && (to == null || played.Date <= to)
                    && (won == lost || (won && iWon) || (lost && !iWon))
                    && (sessionId <= 0 || (int)h["SessionId"] == sessionId)
                    && (tableId <= 0 || (int)h["tableid"] == tableId);
            }).OrderByDescending(h => (DateTime)h["Played"]).Select(h =>
            {
                var hand = (JObject)h.DeepClone();
                foreach (string field in new[] { "UserIds", "WinnerUserId", "SkinID", "SessionId", "Played" }) hand.Remove(field);
                // The recorded seats show their cards to their own player only (PLAYERS tableid name seat email dealer chips cards).
                hand["HandCommands"] = new JArray(hand["HandCommands"].Values<string>().Select(c =>
                {
                    var f = c.Split('\t');
                    if (f[0] != "PLAYERS" || f.Length < 8 || string.Equals(f[4], email, StringComparison.OrdinalIgnoreCase)) return c;
                    f[7] = string.Join(" ", f[7].Split(' ').Select(card => "-2"));
                    return string.Join("\t", f);
                }));
                return hand;
            }).ToList();
            return new { ObjHandVisualizerList = hands };
        }

        /// <summary>The finished hands the dealer dealt at the tables (Server.tablepopups.cs), in the seed hands' shape.</summary>
        List<JObject> DealtHands()
        {
            lock (handsAtTable)
                return handsAtTable.Values.SelectMany(hands => hands).Where(h => h.WinnerName != null).Select(h =>
                {
                    var humans = h.Cards.Keys.Select(FindAccount).Where(a => a != null).ToList();
                    return new JObject
                    {
                        ["HandID"] = h.Id, ["Played"] = h.Played, ["SkinID"] = humans.FirstOrDefault()?.SkinID ?? 0, ["SessionId"] = h.Table.Session,
                        ["tableid"] = int.TryParse(h.Table.Id, out int id) ? id : 0, ["TableName"] = h.Table.Name, ["GameID"] = h.Table.GameID,
                        ["Maxplayers"] = h.Table.Max, ["IsAnonymous"] = false, ["UserIds"] = new JArray(humans.Select(a => a.UserId)),
                        ["WinnerUserId"] = h.WinnerUserId, ["WinnerName"] = h.WinnerName, ["PotValue"] = h.Pot, ["WinnerCards"] = h.WinnerCards,
                        ["HandCommands"] = new JArray(h.Commands),
                    };
                }).ToList();
        }

        static DateTime? ParseDate(string text) =>
            DateTime.TryParseExact(text ?? "", "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime date) ? date : (DateTime?)null;
    }
}
