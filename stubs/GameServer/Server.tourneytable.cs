// Stands in for the game's servers: a tournament's tables. When a tournament starts its registered players (and the
// robots the data registers) fill its tables (Maxplayers each) in the order they registered, with the starting chips;
// once the players left fit at one table fewer, the table with the fewest breaks and its players move (NEWTABLEID); the table server's plain dealer plays it with
// the blinds of the tournament's levels, raised every TourneyLevelSeconds (data/gametable.json). A player who loses
// his chips is out: TOURNAMENTPAYOUT tells him his place and prize (paid to his balance); the last one left wins
// and the table hears TOURNAMENTFINISHED. The tournament's data may allow rebuys (ReBuys per player while the level is
// below RebuyLevels, offered for RebuySeconds to a player out of chips; robots rebuy), a break after level BreakAfterLevel
// (BreakSeconds, with the add-on offered when AddOns > 0), its own LevelSeconds, and a deal once DealPlayers or fewer are
// left (each player's ICM share of the prizes; robots agree).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace BriteNo.GameServer
{
    public partial class Server
    {
        // TourID-tableid → a running table of a tournament
        readonly Dictionary<string, GameTableState> tourneyTables = new Dictionary<string, GameTableState>();

        /// <summary>The tournament's table with that id, or its first table.</summary>
        GameTableState TourneyTable(string tourId, string tableId = null)
        {
            lock (tourneyTables) return tourneyTables.Values.Where(t => (string)t.Tourney["TourID"] == tourId).OrderBy(t => int.Parse(t.Id)).FirstOrDefault(t => tableId == null || t.Id == tableId);
        }

        List<GameTableState> TablesOf(JObject tourney) { lock (tourneyTables) return tourneyTables.Values.Where(t => t.Tourney == tourney).OrderBy(t => int.Parse(t.Id)).ToList(); }

        void RemoveTables(JObject tourney) { lock (tourneyTables) foreach (var t in TablesOf(tourney)) tourneyTables.Remove(tourney["TourID"] + "-" + t.Id); }

        string RobotName(int id) => ((string)gameTableData["Robot"]?["Name"] ?? "Robot") + (id < -1 ? " " + -id : "");

        void AddtourneytableMethods()
        {
            // REBUYOK Y count: the rebuy (count times the buy-in) of a player out of chips.
            LobbyCommands["REBUYOK"] = (c, f) => AtTable(c, t => { var s = SeatOf(t, c.Account?.UserEmail); if (s != null && s.Chips <= 0 && Field(f, 1) == "Y") Rebuy(t, s, (int)Number(f, 2)); });
            // ADDONCHIPS Y: the add-on offered at the break.
            LobbyCommands["ADDONCHIPS"] = (c, f) => AtTable(c, t =>
            {
                var s = SeatOf(t, c.Account?.UserEmail);
                if (s == null || !s.AddOnOffered || Field(f, 1) != "Y" || !Pay(s, Fee(t.Tourney))) return;
                s.AddOnOffered = false;
                AddChips(t, s);
            });
            // ICM true|false: the player is ready to deal (or not); when all are, the deal's payouts are offered.
            LobbyCommands["ICM"] = (c, f) => AtTable(c, t =>
            {
                var s = SeatOf(t, c.Account?.UserEmail);
                if (s == null || t.Tourney == null) return;
                s.DealReady = Field(f, 1) == "true";
                int ready = t.Taken.Count(p => p.IsRobot || p.DealReady);
                TableSend(t, "ICMAGREEDCOUNT", ready + "/" + t.Taken.Count());
                if (ready == t.Taken.Count() && t.Deal == null) OfferDeal(t);
            });
            LobbyCommands["ICMACCEPT"] = (c, f) => AtTable(c, t =>
            {
                var s = SeatOf(t, c.Account?.UserEmail);
                if (s == null || t.Deal == null) return;
                s.DealAccepted = true;
                if (t.Taken.All(p => p.IsRobot || p.DealAccepted)) EndWithDeal(t);
            });
            LobbyCommands["ICMDECLINED"] = (c, f) => AtTable(c, t => { t.Deal = null; foreach (var p in t.Taken) p.DealAccepted = false; });
        }

        int LevelSeconds(JObject t) => (int?)t["LevelSeconds"] ?? Pace("TourneyLevelSeconds", 60);

        List<string> Levels(JObject t) => (t["Levels"] as JArray ?? new JArray()).Select(l => (string)l).DefaultIfEmpty("10/20").ToList();

        /// <summary>The blinds now played ("small/big"): the running table's level, else the first.</summary>
        string CurrentLevel(JObject t) => Levels(t)[TourneyTable((string)t["TourID"])?.Level ?? 0];

        /// <summary>Seats the players (in the order they registered) with the starting chips, filling the tournament's tables in turn.</summary>
        void SeatTourney(JObject t, List<int> players)
        {
            var blinds = Levels(t)[0].Split('/');
            int max = int.Parse((string)t["Maxplayers"]);
            for (int first = 0, number = 1; first < Math.Max(1, players.Count); first += max, number++)
            {
                var table = new GameTableState
                {
                    Id = number.ToString(), Name = (string)t["TourName"], GameID = (string)t["GameID"], Max = max,
                    SB = double.Parse(blinds[0], CultureInfo.InvariantCulture), BB = double.Parse(blinds[1], CultureInfo.InvariantCulture),
                    Session = 1000 + dealerRandom.Next(9000), Tourney = t, LevelEnds = DateTime.UtcNow.AddSeconds(LevelSeconds(t))
                };
                table.Seats = new TableSeat[table.Max + 1];
                int seat = 0;
                foreach (int id in players.Skip(first).Take(max))
                {
                    Account a; lock (accounts) a = accounts.FirstOrDefault(x => x.UserId == id);
                    table.Seats[++seat] = new TableSeat
                    {
                        No = seat, IsRobot = a == null, Email = SeatEmail(id), Name = a?.UserName ?? RobotName(id), Chips = (double)t["StartChips"]
                    };
                }
                lock (tourneyTables) tourneyTables[t["TourID"] + "-" + table.Id] = table;
                Later(table, LevelSeconds(t) * 1000, NextLevel);
                // A table of robots plays at once; one with players waits for them to open it.
                if (table.Taken.All(p => p.IsRobot)) StartHandSoon(table);
            }
        }

        /// <summary>
        /// When the players left fit at one table fewer, the table with the fewest (between its hands) breaks: its
        /// players hear their seats go (LOGOUT) and each moves to the free seat of the emptiest other table.
        /// </summary>
        void Balance(JObject tourney)
        {
            var tables = TablesOf(tourney);
            if (tables.Count < 2) return;
            foreach (var x in tables) System.Threading.Monitor.Enter(x);   // in table order: the one place holding more than one table
            try
            {
                if (tables.Sum(x => x.Taken.Count()) > tables[0].Max * (tables.Count - 1) || (string)tourney["Status"] != "Running") return;
                var broken = tables.OrderBy(x => x.Taken.Count()).ThenByDescending(x => int.Parse(x.Id)).First();
                if (broken.Playing) return;   // it breaks after its hand
                lock (tourneyTables) tourneyTables.Remove(tourney["TourID"] + "-" + broken.Id);
                var moving = broken.Taken.ToList();
                foreach (var s in moving) TableSend(broken, "LOGOUT", broken.Id, s.Email, s.Name, s.No.ToString());
                foreach (var s in moving)
                {
                    var to = tables.Where(x => x != broken && x.Taken.Count() < x.Max).OrderBy(x => x.Taken.Count()).First();
                    broken.Seats[s.No] = null;
                    s.No = Enumerable.Range(1, to.Max).First(n => to.Seats[n] == null);
                    s.Cards = null;
                    to.Seats[s.No] = s;
                    TableSend(to, PlayersLine(to, s, false));
                    if (s.Connection == null) continue;
                    var c = s.Connection;
                    broken.Watchers.Remove(c);
                    lock (tableOf) tableOf[c] = to;
                    to.Watchers.Add(c);
                    c.Send($"NEWTABLEID\t{to.Id}");
                    c.Send($"OK\t{to.Id}\t{s.No}\t{to.Session}");
                    foreach (var p in to.Taken) c.Send(PlayersLine(to, p, p == s));
                    TourneyJoined(to, c);
                }
                foreach (var x in tables.Where(x => x != broken)) StartHandSoon(x);
            }
            finally { foreach (var x in tables) System.Threading.Monitor.Exit(x); }
        }

        /// <summary>The blinds go up a level (from the next hand), until the last level; the break the data puts after this level is due.</summary>
        void NextLevel(GameTableState t)
        {
            if ((string)t.Tourney["Status"] != "Running") return;
            if (t.Level + 1 == (int?)t.Tourney["BreakAfterLevel"]) t.BreakDue = true;
            var levels = Levels(t.Tourney);
            if (t.Level < levels.Count - 1)
            {
                var blinds = levels[++t.Level].Split('/');
                t.SB = double.Parse(blinds[0], CultureInfo.InvariantCulture);
                t.BB = double.Parse(blinds[1], CultureInfo.InvariantCulture);
                TableSend(t, "LEVEL", blinds[0], blinds[1], "0");
            }
            t.LevelEnds = DateTime.UtcNow.AddSeconds(LevelSeconds(t.Tourney));
            TableSend(t, "LEVELTIME", LevelSeconds(t.Tourney).ToString());
            Later(t, LevelSeconds(t.Tourney) * 1000, NextLevel);
        }

        /// <summary>
        /// Before a hand: a due break starts (BREAKTIME seconds to the table, the add-on offered: ADDONCHIPS seconds amount
        /// chips) and no hand is dealt until it ends (CLEARBREAK, the level's time left).
        /// </summary>
        bool OnBreak(GameTableState t)
        {
            if (t.BreakEnds > DateTime.UtcNow) return true;
            if (!t.BreakDue) return false;
            t.BreakDue = false;
            int seconds = (int?)t.Tourney["BreakSeconds"] ?? 60;
            t.BreakEnds = DateTime.UtcNow.AddSeconds(seconds);
            TableSend(t, "BREAKTIME", seconds.ToString());
            if ((int?)t.Tourney["AddOns"] > 0)
                foreach (var s in t.Taken.Where(s => s.Connection != null && s.Chips > 0))
                {
                    s.AddOnOffered = true;
                    s.Connection.Send($"ADDONCHIPS\t{seconds}\t{Account.Num(Fee(t.Tourney))}\t{t.Tourney["StartChips"]}");
                }
            Later(t, seconds * 1000, tt =>
            {
                foreach (var s in tt.Taken) s.AddOnOffered = false;
                TableSend(tt, "CLEARBREAK");
                TableSend(tt, "LEVELTIME", Math.Max(0, (int)(tt.LevelEnds - DateTime.UtcNow).TotalSeconds).ToString());
                StartHandSoon(tt);
            });
            return true;
        }

        /// <summary>
        /// A player out of chips in the rebuy period keeps his seat: a robot rebuys, a player hears REBUYPOPUP message seconds
        /// cost chips rebuys balance twice and is out when the offer ends without a rebuy.
        /// </summary>
        bool OfferRebuy(GameTableState t, TableSeat s)
        {
            if (t.Tourney == null || t.Level >= ((int?)t.Tourney["RebuyLevels"] ?? 0) || s.Rebuys >= (int)t.Tourney["ReBuys"]) return false;
            if (s.IsRobot) { Rebuy(t, s, 1); return true; }
            var account = FindAccount(s.Email);
            if (s.Connection == null || account == null || account.PlayerChip < Fee(t.Tourney)) return false;
            int seconds = (int?)t.Tourney["RebuySeconds"] ?? 30;
            s.Connection.Send(string.Join("\t", "REBUYPOPUP", "You are out of chips: rebuy within " + seconds + " secs.", seconds.ToString(), ((string)t.Tourney["BuyIn"]).Replace("-", "+"),
                t.Tourney["StartChips"].ToString(), s.Rebuys.ToString(), Account.Num(account.PlayerChip), account.PlayerChip >= 2 * Fee(t.Tourney) && s.Rebuys + 2 <= (int)t.Tourney["ReBuys"] ? "Y" : "N"));
            Later(t, seconds * 1000, tt =>
            {
                if (s.Chips > 0 || tt.Seats[s.No] != s) return;
                CashOut(tt, s);
                TourneyPlayersOut(tt, new List<TableSeat> { s });
                StartHandSoon(tt);
            });
            return true;
        }

        /// <summary>count rebuys (as many as are left): the buy-in from the balance, the starting chips to the seat.</summary>
        void Rebuy(GameTableState t, TableSeat s, int count)
        {
            count = Math.Min(count, (int)t.Tourney["ReBuys"] - s.Rebuys);
            if (count <= 0 || !Pay(s, count * Fee(t.Tourney))) return;
            s.Rebuys += count;
            for (int i = 0; i < count; i++) AddChips(t, s);
            StartHandSoon(t);
        }

        /// <summary>The amount from a player's balance (a robot pays nothing); false when the balance is short.</summary>
        bool Pay(TableSeat s, double amount)
        {
            var account = s.IsRobot ? null : FindAccount(s.Email);
            if (account == null) return s.IsRobot;
            lock (account)
            {
                if (account.PlayerChip < amount) return false;
                account.PlayerChip -= amount;
            }
            SendToPlayer(account.UserEmail, CreditInfo(account));
            return true;
        }

        /// <summary>A rebuy's or add-on's starting chips to the seat; its buy-in goes to the prize pool.</summary>
        void AddChips(GameTableState t, TableSeat s)
        {
            t.Buys += Fee(t.Tourney);
            s.Chips += (double)t.Tourney["StartChips"];
            TableSend(t, "CREDIT", s.Email, s.No.ToString(), Account.Num(s.Chips));
        }

        /// <summary>FINALDEAL place]email-payout|… seconds elapsed: each player's ICM share of the prizes by his chips.</summary>
        void OfferDeal(GameTableState t)
        {
            var seats = t.Taken.OrderByDescending(s => s.Chips + s.InHand).ToList();
            var stacks = seats.Select(s => s.Chips + s.InHand).ToArray();
            double pool = Pool(t.Tourney, Registered(t.Tourney)) + t.Buys;
            var prizes = (t.Tourney["Prizes"] as JArray ?? new JArray()).Select(p => pool * double.Parse(((string)p).TrimEnd('%'), CultureInfo.InvariantCulture) / 100).ToArray();
            t.Deal = seats.ToDictionary(s => s, s => Math.Floor(Icm(stacks, prizes, seats.IndexOf(s)) * 100) / 100);
            TableSend(t, "FINALDEAL", string.Join("|", seats.Select((s, i) => $"{i + 1}]{s.Email}-{Account.Num(t.Deal[s])}")), ((int?)t.Tourney["DealSeconds"] ?? 30).ToString(), "0");
        }

        /// <summary>A player's share of the prizes: the chance he finishes each place (places taken in turn by chips) times its prize.</summary>
        static double Icm(double[] stacks, double[] prizes, int player)
        {
            double total = stacks.Sum(), share = 0;
            if (prizes.Length == 0 || total <= 0) return 0;
            for (int i = 0; i < stacks.Length; i++)
                if (stacks[i] > 0)
                    share += stacks[i] / total * (i == player ? prizes[0] : Icm(stacks.Select((x, k) => k == i ? 0 : x).ToArray(), prizes.Skip(1).ToArray(), player));
            return share;
        }

        /// <summary>All agreed: each player is paid his share of the deal in the order of his chips, and the tournament ends.</summary>
        void EndWithDeal(GameTableState t)
        {
            var deal = t.Deal;
            int place = 0;
            foreach (var s in deal.Keys) Finish(t, s, ++place, deal[s]);
            EndTourney(t, deal.Keys.First());
        }

        /// <summary>The tournament is over: its tables go and the last table hears its winner.</summary>
        void EndTourney(GameTableState t, TableSeat winner)
        {
            t.Tourney["Status"] = "Finished";
            RemoveTables(t.Tourney);
            TableSend(t, "TOURNAMENTFINISHED", winner.Email);
        }

        /// <summary>A player (or a watcher) opened the table: the level, its time left and his rank; play starts.</summary>
        void TourneyJoined(GameTableState t, LobbyConnection c)
        {
            c.Send($"LEVEL\t{Account.Num(t.SB)}\t{Account.Num(t.BB)}\t0");
            c.Send($"LEVELTIME\t{Math.Max(0, (int)(t.LevelEnds - DateTime.UtcNow).TotalSeconds)}");
            SendRanks(t);
            StartHandSoon(t);
        }

        /// <summary>MYRANK rank/players to each player at the table: his place by chips; VISIBLEICM when few enough are left to deal.</summary>
        void SendRanks(GameTableState t)
        {
            var order = t.Taken.OrderByDescending(s => s.Chips).ToList();
            foreach (var s in order.Where(s => s.Connection != null))
            {
                s.Connection.Send($"MYRANK\t{order.IndexOf(s) + 1}/{order.Count}");
                if (order.Count <= ((int?)t.Tourney["DealPlayers"] ?? 0)) s.Connection.Send("VISIBLEICM");
            }
        }

        /// <summary>The players who lost their chips this hand are out in the places left; one player left wins.</summary>
        void TourneyPlayersOut(GameTableState t, List<TableSeat> broke)
        {
            if ((string)t.Tourney["Status"] != "Running") return;
            var tables = TablesOf(t.Tourney);
            int left = tables.Sum(x => x.Taken.Count());
            for (int i = 0; i < broke.Count; i++) Finish(t, broke[i], left + broke.Count - i);
            if (left == 1)
            {
                var winner = t.Taken.First();
                Finish(t, winner, 1);
                EndTourney(t, winner);
                return;
            }
            if (broke.Count > 0) SendRanks(t);
            if (tables.Count > 1) System.Threading.Tasks.Task.Run(() => Balance(t.Tourney));
        }

        /// <summary>TOURNAMENTPAYOUT tourname place prize to the player; the prize (his place's share of the pool, or his deal) goes to his balance.</summary>
        void Finish(GameTableState t, TableSeat s, int place, double? deal = null)
        {
            var prizes = (t.Tourney["Prizes"] as JArray ?? new JArray()).Select(p => double.Parse(((string)p).TrimEnd('%'), CultureInfo.InvariantCulture)).ToList();
            double prize = deal ?? (place <= prizes.Count ? Math.Floor((Pool(t.Tourney, Registered(t.Tourney)) + t.Buys) * prizes[place - 1]) / 100 : 0);
            var account = s.IsRobot ? null : FindAccount(s.Email);
            if (account == null) return;
            lock (account) account.PlayerChip += prize;
            s.Connection?.Send($"TOURNAMENTPAYOUT\t{t.Tourney["TourName"]}\t{place}\t{Account.Num(prize)}");
            SendToPlayer(account.UserEmail, CreditInfo(account));
        }
    }
}
