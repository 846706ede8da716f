// Stands in for the game's servers: what the table's popups ask for. The table chat (CHAT relayed with
// its sender), each player's figures on the table (GetProfileDataOnTable, data/tablepopups.json plus the
// hands dealt here), reports of other players (SaveOtherUserComplaint), and, read from the lines the
// dealer sends to each table, the last hands there (GetTableHandHistory, and each hand's lines as the
// hand replayer reads them, Server.replayer.cs) and each player's session (GetRealtimeResult).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace BriteNo.GameServer
{
    public partial class Server
    {
        sealed class PlayedHand
        {
            public long No; public string Start, Blinds; public int Dealer, SB, BB; public string Round = "PreFlopS";
            public readonly Dictionary<string, int[]> Cards = new Dictionary<string, int[]>(StringComparer.OrdinalIgnoreCase);
            public readonly Dictionary<int, string> Names = new Dictionary<int, string>();
            public readonly List<int> Board = new List<int>();
            public readonly JArray Actions = new JArray();
            public readonly HashSet<string> Winners = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            // The replayer's record: a number unique across tables, the table, the hand's lines until CLEARINSTANCE, its (first) winner.
            public long Id; public DateTime Played = DateTime.Now; public GameTableState Table; public bool Open = true;
            public readonly List<string> Commands = new List<string>();
            public string WinnerName, WinnerCards; public int WinnerUserId; public double Pot;
        }

        sealed class SessionAtTable { public string Name; public double BuyIn, Credit; public int Hands; }

        JObject tablePopupsData;
        readonly Dictionary<string, List<PlayedHand>> handsAtTable = new Dictionary<string, List<PlayedHand>>();
        readonly Dictionary<string, Dictionary<string, SessionAtTable>> sessionsAtTable = new Dictionary<string, Dictionary<string, SessionAtTable>>();
        readonly List<JObject> complaints = new List<JObject>();

        /// <summary>The reports of other players received, in order.</summary>
        public IReadOnlyList<JObject> Complaints { get { lock (complaints) return complaints.ToList(); } }

        void AddtablepopupsMethods()
        {
            tablePopupsData = ReadJson<JObject>("tablepopups.json") ?? new JObject();
            // CHAT text seat → CHAT sender>text seat to the whole table (the table splits the sender off at '>').
            LobbyCommands["CHAT"] = (c, f) => AtTable(c, t => TableSend(t, "CHAT", (c.Account?.UserEmail ?? "") + ">" + Field(f, 1), Field(f, 2)));
            ApiMethods["GetProfileDataOnTable"] = ProfileDataOnTable;
            ApiMethods["SaveOtherUserComplaint"] = b =>
            {
                if (AccountOf(b) == null || string.IsNullOrWhiteSpace((string)b["ComplaintType"])) return false;
                lock (complaints) complaints.Add(b);
                return true;
            };
            ApiMethods["GetTableHandHistory"] = TableHandHistory;
            ApiMethods["GetRealtimeResult"] = b =>
            {
                var sessions = SessionsAt((string)b["TableId"]);
                lock (sessions) return new JArray(sessions.Values.Select(s => new JObject
                {
                    ["PlayerName"] = s.Name, ["BuyIn"] = s.BuyIn, ["Credit"] = s.Credit, ["Result"] = Math.Round(s.Credit - s.BuyIn, 2), ["Hands"] = s.Hands
                }));
            };
        }

        object ProfileDataOnTable(JObject b)
        {
            var account = AccountOf(b);
            if (account == null) return false;
            var figures = tablePopupsData["Profiles"]?[account.UserId.ToString()] as JObject ?? new JObject();
            int dealt = 0, won = 0;
            lock (handsAtTable)
                foreach (var hand in handsAtTable.Values.SelectMany(h => h))
                {
                    if (hand.Cards.ContainsKey(account.UserEmail)) dealt++;
                    if (hand.Winners.Contains(account.UserEmail)) won++;
                }
            return new JObject
            {
                ["UserId"] = account.UserId, ["NickName"] = account.UserName, ["ProfileImage"] = account.ProfileImageSource,
                ["TotalHands"] = ((int?)figures["TotalHands"] ?? 0) + dealt, ["TotalGames"] = (int?)figures["TotalGames"] ?? 0,
                ["Winner"] = ((int?)figures["Winner"] ?? 0) + won, ["Fish"] = (int?)figures["Fish"] ?? 0, ["VPIP"] = (double?)figures["VPIP"] ?? 0,
            };
        }

        /// <summary>The user's last hands at the table, newest first: his cards, the board and every action (cards as 0–51).</summary>
        object TableHandHistory(JObject b)
        {
            var account = AccountOf(b);
            if (account == null) return new JArray();
            List<PlayedHand> hands;
            lock (handsAtTable) hands = handsAtTable.TryGetValue((string)b["TableId"] ?? "", out var list) ? list.ToList() : new List<PlayedHand>();
            var rows = new JArray();
            foreach (var h in hands.Where(h => h.Cards.ContainsKey(account.UserEmail)).Reverse().Take((int?)tablePopupsData["HandHistoryLength"] ?? 10))
            {
                var mine = h.Cards[account.UserEmail];
                var row = new JObject
                {
                    ["HandNumber"] = h.No, ["PlayerName"] = account.UserName, ["StartDate"] = h.Start, ["Blinds"] = h.Blinds,
                    ["MyCard1"] = mine[0].ToString(), ["MyCard2"] = mine[1].ToString(), ["HandActions"] = h.Actions,
                };
                for (int i = 0; i < h.Board.Count; i++) row["OpenCard" + (i + 1)] = h.Board[i].ToString();
                rows.Add(row);
            }
            return rows;
        }

        Dictionary<string, SessionAtTable> SessionsAt(string tableId)
        {
            lock (sessionsAtTable)
            {
                if (!sessionsAtTable.TryGetValue(tableId ?? "", out var sessions)) sessionsAtTable[tableId ?? ""] = sessions = new Dictionary<string, SessionAtTable>(StringComparer.OrdinalIgnoreCase);
                return sessions;
            }
        }

        /// <summary>A seat's buy-in or reload at a table (the dealer calls this when chips come in from the balance).</summary>
        void RecordBuyIn(GameTableState t, TableSeat s, double amount)
        {
            var sessions = SessionsAt(t.Id);
            lock (sessions)
            {
                if (!sessions.TryGetValue(s.Email, out var session)) sessions[s.Email] = session = new SessionAtTable { Name = s.Name };
                session.BuyIn += amount;
                session.Credit = s.Chips;
            }
        }

        /// <summary>Every line the dealer sends to a table: the hands and the players' credit are read from it.</summary>
        void RecordTableLine(GameTableState t, string line)
        {
            string[] f = line.Split('\t');
            string At(int i) => i < f.Length ? f[i] : "";
            int Seat(int i) => int.TryParse(At(i), out int n) ? n : 0;
            double Amount(int i) => double.TryParse(At(i), NumberStyles.Any, CultureInfo.InvariantCulture, out double v) ? v : 0;
            List<PlayedHand> hands;
            lock (handsAtTable) if (!handsAtTable.TryGetValue(t.Id, out hands)) handsAtTable[t.Id] = hands = new List<PlayedHand>();
            var hand = hands.LastOrDefault();
            switch (f[0])
            {
                case "STARTGAME":   // STARTGAME tableid hand dealer sb bb players sbseat bbseat
                    hand = new PlayedHand { Id = Interlocked.Increment(ref lastHandId), Table = t, No = (long)Amount(2), Start = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture), Blinds = At(4) + "/" + At(5), Dealer = Seat(3), SB = Seat(7), BB = Seat(8) };
                    var sessions = SessionsAt(t.Id);
                    foreach (var s in t.Taken.Where(s => s.Cards != null))
                    {
                        hand.Cards[s.Email] = s.Cards.ToArray();
                        hand.Names[s.No] = s.Name;
                        lock (sessions) if (sessions.TryGetValue(s.Email, out var session)) session.Hands++;
                    }
                    // The replayer's hand opens with the table's size, its number, the seats dealt in (their cards: the server hides them per viewer) and the button.
                    hand.Commands.AddRange(new[] { "MAXPLAYERS\t" + t.Max, "THISHAND\t" + hand.Id }.Concat(t.Taken.Where(s => s.Cards != null).Select(s => PlayersLine(t, s, true))));
                    hand.Commands.AddRange(new[] { "DEALERBTN\t" + At(3), line });
                    lock (handsAtTable) { hands.Add(hand); if (hands.Count > 100) hands.RemoveAt(0); }
                    break;
                case "POSTSMALLBLIND":
                case "POSTBIGBLIND":
                    hand?.Actions.Add(Action(hand, Seat(1), f[0] == "POSTSMALLBLIND" ? "SB" : "BB", Amount(2), t.Seats[Seat(1)]?.Chips ?? 0));
                    break;
                case "REFOLD":   // REFOLD tableid seat: a fold, and a player leaving during the hand, who sends no MOVE
                    hand?.Actions.Add(Action(hand, Seat(2), "FOLD", t.Seats[Seat(2)]?.Bet ?? 0, t.Seats[Seat(2)]?.Chips ?? 0));
                    break;
                case "MOVE":   // MOVE seat action bet chips pot (a fold is recorded from its REFOLD)
                    if (At(2) != "FOLD") hand?.Actions.Add(Action(hand, Seat(1), At(2), Amount(3), Amount(4)));
                    break;
                case "ROUND1": case "ROUND2": case "ROUND3":
                    if (hand == null) break;
                    hand.Round = f[0] == "ROUND1" ? "FlopS" : f[0] == "ROUND2" ? "TurnS" : "RiverS";
                    hand.Board.Clear(); hand.Board.AddRange(t.Board);
                    break;
                case "WINNER":   // WINNER email name seat share#hand …
                    if (hand == null) break;
                    hand.Board.Clear(); hand.Board.AddRange(t.Board);
                    hand.Winners.Add(At(1));
                    var winner = t.Seats[Seat(3)];
                    if (hand.WinnerName == null && winner?.Cards != null)
                    {
                        // At a showdown the replayer marks the winner's best five (CRDCOMBINATION tableid "c1 … c5" seat); the list shows them, or his two cards.
                        var shown = t.Taken.Count(p => p.InPlay) > 1 ? BestFive(winner.Cards.Concat(t.Board).ToList()) : winner.Cards;
                        if (shown.Length == 5) lock (handsAtTable) hand.Commands.Add(string.Join("\t", "CRDCOMBINATION", t.Id, string.Join(" ", shown), At(3)));
                        hand.WinnerName = At(2); hand.WinnerUserId = FindAccount(At(1))?.UserId ?? 0; hand.Pot = Amount(7);
                        hand.WinnerCards = string.Join(",", shown.Select(c => "23456789TJQKA"[c % 13] + "CDHS"[c / 13].ToString()));
                    }
                    hand.Actions.Add(Action(hand, Seat(3), "WIN", double.TryParse(At(4).Split('#')[0], NumberStyles.Any, CultureInfo.InvariantCulture, out double won) ? won : 0, t.Seats[Seat(3)]?.Chips ?? 0));
                    break;
                case "CREDIT":   // CREDIT email seat chips
                    var all = SessionsAt(t.Id);
                    lock (all) if (all.TryGetValue(At(1), out var session)) session.Credit = Amount(3);
                    break;
                case "TBLCARDS":   // the board run out at an all-in: the replayer deals the rounds not dealt yet
                    if (hand == null || !hand.Open || t.Board.Count < 5) break;
                    lock (handsAtTable)
                    {
                        if (hand.Board.Count < 3) hand.Commands.Add("ROUND1\t" + string.Join("\t", t.Board.Take(3)));
                        if (hand.Board.Count < 4) hand.Commands.Add("ROUND2\t" + t.Board[3]);
                        if (hand.Board.Count < 5) hand.Commands.Add("ROUND3\t" + t.Board[4]);
                    }
                    hand.Board.Clear(); hand.Board.AddRange(t.Board);
                    break;
                case "CLEARINSTANCE":
                    if (hand != null) hand.Open = false;
                    break;
            }
            // The hand's lines in the replayer's reading: the blinds with the stack (and the button), the pot's five fields, the shown cards a field each.
            string replayed = hand == null || !hand.Open ? null : f[0] switch
            {
                "POSTSMALLBLIND" => line + "\t" + Account.Num(t.Seats[Seat(1)]?.Chips ?? 0) + "\t" + hand.Dealer,
                "POSTBIGBLIND" => line + "\t" + Account.Num(t.Seats[Seat(1)]?.Chips ?? 0),
                "POTAMT" => line + "\t0\t0\t0\t0",
                "ALLPLAYERCARDS" => string.Join("\t", f[0], At(1), At(3).Replace(' ', '\t')),
                "CREDIT" or "VIEWCHIPS" or "PLAYERCARDS" or "MOVE" or "PLAYERSTATUS" or "REFOLD" or "ROUND1" or "ROUND2" or "ROUND3" or "WINNER" => line,
                _ => null,
            };
            if (replayed != null) lock (handsAtTable) hand.Commands.Add(replayed);
        }

        /// <summary>The seated player's user id and picture, as the PLAYERS line carries them after the status (the robot has none).</summary>
        string[] SeatProfile(TableSeat s)
        {
            var account = s.IsRobot ? null : FindAccount(s.Email);
            return new[] { (account?.UserId ?? 0).ToString(), account?.ProfileImageSource ?? "" };
        }

        static JObject Action(PlayedHand hand, int seat, string action, double amount, double credit) => new JObject
        {
            ["PlayerPosition"] = seat == hand.Dealer ? "D" : seat == hand.SB ? "SB" : seat == hand.BB ? "BB" : "",
            ["Nickname"] = hand.Names.TryGetValue(seat, out var name) ? name : "", ["ActionType"] = action,
            ["ActionAmount"] = amount, ["PlayerCurrentCredit"] = credit, ["Round"] = hand.Round,
        };
    }
}
