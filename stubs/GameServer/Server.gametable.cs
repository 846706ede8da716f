// Stands in for the game's servers: the table server. It shares the lobby's socket port: a connection
// whose first line is JOINTBL is a table connection. The ring tables are the lobby's (data/cashlobby.json);
// the robot player, the dealer's pace and the tables closed come from data/gametable.json. A plain
// dealer plays Hold'em: shuffle, blinds, two cards each, betting rounds in seat order, flop/turn/river,
// winner by hand rank, pot to the winner. Cards are 0–51: suit * 13 + rank, rank 0 = "2" … 12 = "A".
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace BriteNo.GameServer
{
    public partial class Server
    {
        sealed class TableSeat
        {
            public int No; public string Email, Name; public double Chips, Bet, InHand; public bool IsRobot, SitOut, Folded, Acted, AllIn;
            public int Rebuys; public bool AddOnOffered, DealReady, DealAccepted;   // a tournament's seat (Server.tourneytable.cs)
            public int[] Cards; public LobbyConnection Connection;
            public bool InPlay => Cards != null && !Folded;
        }

        sealed class GameTableState
        {
            public string Id, Name, GameID; public int Max; public double SB, BB, Min, MaxBuyIn;
            public TableSeat[] Seats;
            public readonly HashSet<LobbyConnection> Watchers = new HashSet<LobbyConnection>();
            public readonly HashSet<int> Reserved = new HashSet<int>();
            public List<int> Deck = new List<int>(); public List<int> Board = new List<int>();
            public double Pot, CurrentBet, MinRaise; public int Dealer, Turn, Street; public long Hand, Session; public bool Playing;
            public JObject Tourney; public int Level; public DateTime LevelEnds;   // a tournament's table (Server.tourneytable.cs)
            public double Buys; public bool BreakDue; public DateTime BreakEnds; public Dictionary<TableSeat, double> Deal;
            public IEnumerable<TableSeat> Taken => Seats.Skip(1).Where(s => s != null);
        }

        JObject gameTableData;
        Random dealerRandom;
        readonly Dictionary<string, GameTableState> gameTables = new Dictionary<string, GameTableState>();
        readonly Dictionary<LobbyConnection, GameTableState> tableOf = new Dictionary<LobbyConnection, GameTableState>();

        void AddgametableMethods()
        {
            gameTableData = ReadJson<JObject>("gametable.json") ?? new JObject();
            dealerRandom = gameTableData["Seed"]?.Type == JTokenType.Integer ? new Random((int)gameTableData["Seed"]) : new Random();
            LobbyCommandsBeforeLogin.Add("JOINTBL");
            LobbyCommands["JOINTBL"] = JoinGameTable;
            LobbyCommands["RESERVE"] = (c, f) => AtTable(c, t => ReserveSeat(t, c, (int)Number(f, 2)));
            LobbyCommands["UNRESERVE"] = (c, f) => AtTable(c, t => { if (t.Reserved.Remove((int)Number(f, 2))) TableSend(t, "SEATUNRESERVED", Field(f, 2)); });
            LobbyCommands["LOGIN"] = (c, f) => AtTable(c, t => TakeSeat(t, c, (int)Number(f, 2), Number(f, 5)));
            foreach (var action in new[] { "FOLD", "CHECK", "CALL", "BET", "RAISE", "ALLIN" })
                LobbyCommands[action] = (c, f) => AtTable(c, t => { var s = SeatOf(t, c.Account?.UserEmail); if (s != null) PlayerActs(t, s, action, Number(f, 3)); });
            LobbyCommands["LOGGEDOUTPLAYER"] = (c, f) => AtTable(c, t => LeaveSeat(t, SeatOf(t, c.Account?.UserEmail)));
            // The player standing up hears CLEARSTANDUPNSITOUT before his LOGOUT: his table forgets its seat and stays.
            LobbyCommands["STANDUPWATCHER"] = (c, f) => AtTable(c, t => { c.Send("CLEARSTANDUPNSITOUT"); LeaveSeat(t, SeatOf(t, c.Account?.UserEmail)); });
            LobbyCommands["SITOUT"] = (c, f) => AtTable(c, t => SitOut(t, SeatOf(t, c.Account?.UserEmail), true));
            LobbyCommands["BACK"] = (c, f) => AtTable(c, t => SitOut(t, SeatOf(t, c.Account?.UserEmail), false));
            LobbyCommands["RELOADCREDIT"] = (c, f) => AtTable(c, t => Reload(t, SeatOf(t, c.Account?.UserEmail), Number(f, 2)));
            LobbyCommands["CHAT"] = (c, f) => AtTable(c, t => TableSend(t, "CHAT", Field(f, 1), Field(f, 2)));
            // EMOJI email toSeat key → EMOJI email toSeat key fromSeat to the whole table
            LobbyCommands["EMOJI"] = (c, f) => AtTable(c, t => { var s = SeatOf(t, c.Account?.UserEmail); if (s != null) TableSend(t, "EMOJI", s.Email, Field(f, 2), Field(f, 3), s.No.ToString()); });
            // MYAVATAR userid seat → MYAVATAR seat picture to the whole table
            LobbyCommands["MYAVATAR"] = (c, f) => AtTable(c, t => { var s = SeatOf(t, c.Account?.UserEmail); if (s != null) TableSend(t, "MYAVATAR", s.No.ToString(), c.Account.ProfileImageSource); });
            foreach (var ignored in new[] { "AUTOPOSTBLINDON", "AUTOPOSTBLINDOFF", "AUTOMUCK", "STRADDLE", "RELOADCHK", "RELOADCHKFALSE", "CHKADDON", "CHKADDOFF" })
                LobbyCommands[ignored] = (c, f) => { };
        }

        static double Number(string[] fields, int index) =>
            double.TryParse(Field(fields, index), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out double v) ? v : 0;

        void AtTable(LobbyConnection c, Action<GameTableState> act)
        {
            GameTableState t;
            lock (tableOf) tableOf.TryGetValue(c, out t);
            if (t != null) lock (t) act(t);
        }

        static TableSeat SeatOf(GameTableState t, string email) =>
            t.Taken.FirstOrDefault(s => string.Equals(s.Email, email, StringComparison.OrdinalIgnoreCase));

        void TableSend(GameTableState t, params string[] fields)
        {
            string line = string.Join("\t", fields);
            RecordTableLine(t, line);
            foreach (var c in t.Watchers.ToList()) { if (c.IsClosed) t.Watchers.Remove(c); else c.Send(line); }
        }

        /// <summary>JOINTBL email gameid tableid moneytype staketype maxplayers ip userid: the table's state for a watcher.</summary>
        void JoinGameTable(LobbyConnection c, string[] f)
        {
            if (c.Account == null) c.Account = FindAccount(Field(f, 1));
            // A tournament's table: JOINTBL email tourid tableid ip myip userid.
            GameTableState t = TourneyTable(Field(f, 2), Field(f, 3));
            JObject info;
            lock (homeTables) info = RingTables().Concat(homeTables).FirstOrDefault(r => (string)r["tableid"] == Field(f, 3));
            // A table the lobby lists but data/gametable.json names closed is closed here too.
            if (t == null && (info == null || gameTableData["ClosedTables"]?.Any(id => (string)id == Field(f, 3)) == true)) { c.Send("CLOSETBL	" + Field(f, 3)); return; }
            if (t == null) lock (gameTables)
            {
                if (!gameTables.TryGetValue(Field(f, 3), out t))
                {
                    int max = int.Parse((string)info["Maxplayers"]);
                    gameTables[Field(f, 3)] = t = new GameTableState
                    {
                        Id = Field(f, 3), Name = (string)info["TableName"], GameID = (string)info["GameID"], Max = max, Seats = new TableSeat[max + 1],
                        SB = double.Parse((string)info["SmallBlind"]), BB = double.Parse((string)info["BigBlind"]),
                        Min = double.Parse((string)info["Min_Limit"]), MaxBuyIn = double.Parse((string)info["Max_Limit"]), Session = 1000 + dealerRandom.Next(9000)
                    };
                }
            }
            lock (tableOf) tableOf[c] = t;
            lock (t)
            {
                t.Watchers.Add(c);
                c.Send($"JOINTBL\t{t.Id}\tOK");
                c.Send($"TABLEINFOWATCHER\t{t.Id}\t{t.Name}\t{t.Max}\t{Account.Num(t.SB)}/{Account.Num(t.BB)}\t{Account.Num(t.Min)}\t{Account.Num(t.MaxBuyIn)}");
                c.Send($"SESSION\t{t.Session}");
                var mine = SeatOf(t, c.Account?.UserEmail);
                if (mine != null) mine.Connection = c;
                c.Send($"OK\t{t.Id}\t{mine?.No ?? 0}\t{t.Session}");
                foreach (var s in t.Taken) c.Send(PlayersLine(t, s, s == mine));
                if (t.Reserved.Count > 0) c.Send("RESERVEDSEATS\t" + string.Join(",", t.Reserved));
                if (t.Playing) { c.Send($"POTAMT\t{Account.Num(t.Pot)}"); c.Send(TableCardsLine(t)); }
                if (t.Tourney != null) TourneyJoined(t, c);
            }
        }

        string PlayersLine(GameTableState t, TableSeat s, bool own) =>
            string.Join("\t", "PLAYERS", t.Id, s.Name, s.No.ToString(), s.Email, (s.No == t.Dealer && t.Playing) ? "True" : "False", Account.Num(s.Chips),
                s.Cards == null ? "-1 -1" : own ? string.Join(" ", s.Cards) : "-2 -2", s.SitOut ? "True" : "False") + "\t" + string.Join("\t", SeatProfile(s));

        string TableCardsLine(GameTableState t) =>
            "TBLCARDS\t" + string.Join("\t", Enumerable.Range(0, 5).Select(i => i < t.Board.Count ? t.Board[i].ToString() : "-1"));

        /// <summary>RESERVE email seat: holds a free seat and asks for the buy-in (ASK_CREDIT seat credit min max tablecredit bigblind).</summary>
        void ReserveSeat(GameTableState t, LobbyConnection c, int seat)
        {
            if (seat < 1 || seat > t.Max || t.Seats[seat] != null || t.Reserved.Contains(seat)) { c.Send($"FREESEAT\t{seat}"); return; }
            t.Reserved.Add(seat);
            TableSend(t, "SEATRESERVED", seat.ToString());
            c.Send($"RESERVED\t{seat}\t{c.Account?.UserEmail}");
            c.Send($"ASK_CREDIT\t{seat}\t{Account.Num(c.Account?.PlayerChip ?? 0)}\t{Account.Num(t.Min)}\t{Account.Num(t.MaxBuyIn)}\t0\t{Account.Num(t.BB)}");
        }

        /// <summary>LOGIN email seat gameid tableid amount …: sits the player with the buy-in taken from his balance.</summary>
        void TakeSeat(GameTableState t, LobbyConnection c, int seat, double amount)
        {
            var account = c.Account;
            if (account == null || SeatOf(t, account.UserEmail) != null) return;
            if (seat < 1 || seat > t.Max || t.Seats[seat] != null) { c.Send($"FREESEAT\t{seat}"); return; }
            lock (account)
            {
                if (amount < t.Min || amount > t.MaxBuyIn || amount > account.PlayerChip)
                {
                    c.Send($"INSUFFICIENTBALANCE\t{seat}\tYou need between {Account.Num(t.Min)} and {Account.Num(t.MaxBuyIn)} in your balance to sit.");
                    return;
                }
                account.PlayerChip -= amount;
            }
            t.Reserved.Remove(seat);
            var s = t.Seats[seat] = new TableSeat { No = seat, Email = account.UserEmail, Name = account.UserName, Chips = amount, Connection = c };
            RecordBuyIn(t, s, amount);
            c.Send($"OK\t{t.Id}\t{seat}\t{t.Session}");
            TableSend(t, PlayersLine(t, s, false));
            TableSend(t, "CREDIT", s.Email, seat.ToString(), Account.Num(s.Chips));
            if (t.Taken.Count(p => !p.IsRobot) == 1 && t.Taken.Count() < 2) SeatRobot(t);
            StartHandSoon(t);
        }

        void SeatRobot(GameTableState t)
        {
            var robot = gameTableData["Robot"] as JObject ?? new JObject();
            int seat = Enumerable.Range(1, t.Max).FirstOrDefault(n => t.Seats[n] == null && !t.Reserved.Contains(n));
            if (seat == 0) return;
            var s = t.Seats[seat] = new TableSeat
            {
                No = seat, IsRobot = true, Email = (string)robot["Email"] ?? "robot", Name = (string)robot["Name"] ?? "Robot",
                Chips = Math.Min(t.MaxBuyIn, Math.Max(t.Min, (double?)robot["BuyInBigBlinds"] * t.BB ?? t.Min))
            };
            TableSend(t, PlayersLine(t, s, false));
        }

        void LeaveSeat(GameTableState t, TableSeat s)
        {
            // A tournament seat is kept: its player is dealt in and acted for while away.
            if (s == null || t.Tourney != null) return;
            if (s.InPlay && t.Playing) { s.Folded = true; TableSend(t, "REFOLD", t.Id, s.No.ToString()); }
            CashOut(t, s);
            if (t.Playing && t.Taken.Count(p => p.InPlay) < 2) FinishHand(t);
            else if (t.Playing && t.Turn == s.No) NextTurn(t);
            if (!t.Taken.Any(p => !p.IsRobot)) foreach (var robot in t.Taken.Where(p => p.IsRobot).ToList()) CashOut(t, robot);
        }

        void CashOut(GameTableState t, TableSeat s)
        {
            t.Seats[s.No] = null;
            var account = s.IsRobot ? null : FindAccount(s.Email);
            if (account != null) lock (account) account.PlayerChip += s.Chips;
            if (account != null) SendToPlayer(account.UserEmail, CreditInfo(account));   // the lobby shows the chips back
            TableSend(t, "LOGOUT", t.Id, s.Email, s.Name, s.No.ToString());
        }

        void SitOut(GameTableState t, TableSeat s, bool sitOut)
        {
            if (s == null) return;
            s.SitOut = sitOut;
            // Sitting out starts with the next hand: a player dealt in hears IS_SITOUT when his hand ends.
            if (!sitOut || s.Cards == null) TableSend(t, sitOut ? "IS_SITOUT" : "IS_BACK", s.No.ToString(), s.Email);
            if (!sitOut) StartHandSoon(t);
        }

        void Reload(GameTableState t, TableSeat s, double amount)
        {
            var account = s == null ? null : FindAccount(s.Email);
            if (account == null || amount <= 0 || t.Playing && s.InPlay) return;
            lock (account)
            {
                amount = Math.Min(amount, Math.Min(account.PlayerChip, t.MaxBuyIn - s.Chips));
                if (amount <= 0) return;
                account.PlayerChip -= amount;
            }
            s.Chips += amount;
            RecordBuyIn(t, s, amount);
            TableSend(t, "CREDIT", s.Email, s.No.ToString(), Account.Num(s.Chips));
        }

        int Pace(string name, int fallback) => (int?)gameTableData[name] ?? fallback;

        void Later(GameTableState t, int ms, Action<GameTableState> act) =>
            Task.Delay(ms).ContinueWith(_ => { if (IsRunning) lock (t) { try { act(t); } catch (Exception ex) { Log?.Invoke("ERROR table " + ex.Message); } } });

        void StartHandSoon(GameTableState t)
        {
            if (!t.Playing && t.Taken.Count(s => !s.SitOut && s.Chips > 0) >= 2)
                Later(t, Pace("NextHandDelayMs", 1500), StartHand);
        }

        int NextSeat(GameTableState t, int from, Func<TableSeat, bool> ok)
        {
            for (int i = 1; i <= t.Max; i++)
            {
                int n = (from + i - 1) % t.Max + 1;
                if (t.Seats[n] != null && ok(t.Seats[n])) return n;
            }
            return 0;
        }

        void StartHand(GameTableState t)
        {
            var players = t.Taken.Where(s => !s.SitOut && s.Chips > 0).ToList();
            if (t.Playing || players.Count < 2 || t.Tourney != null && ((string)t.Tourney["Status"] != "Running" || OnBreak(t))) return;
            t.Playing = true; t.Hand++; t.Board.Clear(); t.Pot = 0; t.Street = 0;
            t.Deck = Enumerable.Range(0, 52).OrderBy(_ => dealerRandom.Next()).ToList();
            foreach (var s in t.Taken) { s.Cards = null; s.Folded = false; s.Bet = s.InHand = 0; s.AllIn = false; }
            foreach (var s in players) s.Cards = new[] { Draw(t), Draw(t) };
            t.Dealer = NextSeat(t, t.Dealer, s => s.Cards != null);
            int sb = players.Count == 2 ? t.Dealer : NextSeat(t, t.Dealer, s => s.Cards != null);
            int bb = NextSeat(t, sb, s => s.Cards != null);
            TableSend(t, "CLEARTABLE", t.Id);
            TableSend(t, "THISHAND", t.Hand.ToString());
            TableSend(t, "DEALERBTN", t.Dealer.ToString());
            TableSend(t, "STARTGAME", t.Id, t.Hand.ToString(), t.Dealer.ToString(), Account.Num(t.SB), Account.Num(t.BB), players.Count.ToString(), sb.ToString(), bb.ToString());
            PutIn(t, t.Seats[sb], t.SB); TableSend(t, "POSTSMALLBLIND", sb.ToString(), Account.Num(t.Seats[sb].Bet));
            PutIn(t, t.Seats[bb], t.BB); TableSend(t, "POSTBIGBLIND", bb.ToString(), Account.Num(t.Seats[bb].Bet));
            t.CurrentBet = t.BB; t.MinRaise = t.BB;
            TableSend(t, "PLAYERCARDS", t.Id, string.Join(",", players.Select(p => p.No)));
            foreach (var s in players.Where(p => p.Connection != null))
                s.Connection.Send($"PLAYERCARDSINGAME\t{s.No}\t{s.Email}\t{s.Cards[0]} {s.Cards[1]}");
            t.Turn = bb;
            NextTurn(t);
        }

        int Draw(GameTableState t) { int c = t.Deck[0]; t.Deck.RemoveAt(0); return c; }

        void PutIn(GameTableState t, TableSeat s, double amount)
        {
            amount = Math.Min(amount, s.Chips);
            s.Chips -= amount; s.Bet += amount; s.InHand += amount;
            if (s.Chips == 0) s.AllIn = true;
            TableSend(t, "VIEWCHIPS", s.No.ToString(), Account.Num(s.Bet));
            TableSend(t, "CREDIT", s.Email, s.No.ToString(), Account.Num(s.Chips));
        }

        /// <summary>FOLD/CHECK/CALL/BET/RAISE/ALLIN of the seat whose turn it is; BET and RAISE name the total bet of the round.</summary>
        void PlayerActs(GameTableState t, TableSeat s, string action, double amount)
        {
            if (!t.Playing || t.Turn != s.No || !s.InPlay) return;
            double toCall = t.CurrentBet - s.Bet;
            switch (action)
            {
                case "FOLD": s.Folded = true; TableSend(t, "REFOLD", t.Id, s.No.ToString()); break;
                case "CHECK": if (toCall > 0) return; break;
                case "CALL": PutIn(t, s, toCall); break;
                case "ALLIN": amount = s.Bet + s.Chips; goto case "RAISE";
                case "BET":
                case "RAISE":
                    amount = Math.Min(amount, s.Bet + s.Chips);
                    if (amount < t.CurrentBet + t.MinRaise && amount < s.Bet + s.Chips) return;
                    if (amount - t.CurrentBet >= t.MinRaise) { t.MinRaise = amount - t.CurrentBet; foreach (var p in t.Taken) p.Acted = false; }
                    PutIn(t, s, amount - s.Bet);
                    t.CurrentBet = Math.Max(t.CurrentBet, s.Bet);
                    break;
            }
            s.Acted = true;
            TableSend(t, "MOVE", s.No.ToString(), action, Account.Num(s.Bet), Account.Num(s.Chips), Account.Num(t.Pot + t.Taken.Sum(p => p.Bet)));
            TableSend(t, "PLAYERSTATUS", s.No.ToString(), s.AllIn ? "ALLIN" : action);
            NextTurn(t);
        }

        void NextTurn(GameTableState t)
        {
            var live = t.Taken.Where(p => p.InPlay).ToList();
            if (live.Count < 2) { FinishHand(t); return; }
            var waiting = live.Where(p => !p.AllIn && (!p.Acted || p.Bet < t.CurrentBet)).ToList();
            if (waiting.Count == 0 || (waiting.Count == 1 && live.Count(p => !p.AllIn) == 1 && waiting[0].Bet >= t.CurrentBet)) { NextStreet(t); return; }
            t.Turn = NextSeat(t, t.Turn, p => waiting.Contains(p));
            var s = t.Seats[t.Turn];
            double toCall = t.CurrentBet - s.Bet;
            string actions = toCall <= 0 ? "F,K,B" : s.Chips > toCall ? "F,L,R" : "F,L";
            TableSend(t, "PLAYERACTION", s.No.ToString(), actions, Account.Num(Math.Min(toCall, s.Chips)),
                Account.Num(Math.Min(t.CurrentBet + t.MinRaise, s.Bet + s.Chips)), Account.Num(s.Bet + s.Chips), Pace("ActionSeconds", 20).ToString());
            if (s.IsRobot)
                Later(t, Pace("RobotDelayMs", 600), _ => { if (t.Turn == s.No && t.Playing) PlayerActs(t, s, toCall <= 0 ? "CHECK" : "CALL", 0); });
            else if (t.Tourney != null && (s.Connection == null || s.Connection.IsClosed))
                Later(t, Pace("RobotDelayMs", 600), _ => { if (t.Turn == s.No && t.Playing) PlayerActs(t, s, toCall <= 0 ? "CHECK" : "FOLD", 0); });
        }

        void NextStreet(GameTableState t)
        {
            GatherBets(t);
            foreach (var p in t.Taken) p.Acted = false;
            t.CurrentBet = 0; t.MinRaise = t.BB;
            TableSend(t, "POTAMT", Account.Num(t.Pot));
            if (t.Street == 3) { FinishHand(t); return; }
            t.Street++;
            if (t.Street == 1) { t.Board.AddRange(new[] { Draw(t), Draw(t), Draw(t) }); TableSend(t, "ROUND1", t.Board[0].ToString(), t.Board[1].ToString(), t.Board[2].ToString()); }
            else { t.Board.Add(Draw(t)); TableSend(t, "ROUND" + t.Street, t.Board.Last().ToString()); }
            TableSend(t, TableCardsLine(t));
            t.Turn = t.Dealer;
            NextTurn(t);
        }

        /// <summary>The round's bets go to the pot, but what no other seat matched (an all-in called by a shorter stack) goes back to its owner.</summary>
        void GatherBets(GameTableState t)
        {
            var top = t.Taken.OrderByDescending(p => p.Bet).Take(2).ToList();
            double uncalled = top.Count == 0 ? 0 : top[0].Bet - (top.Count > 1 ? top[1].Bet : 0);
            if (uncalled > 0)
            {
                var s = top[0];
                s.Bet -= uncalled; s.InHand -= uncalled; s.Chips += uncalled;
                TableSend(t, "VIEWCHIPS", s.No.ToString(), Account.Num(s.Bet));
                TableSend(t, "CREDIT", s.Email, s.No.ToString(), Account.Num(s.Chips));
            }
            foreach (var p in t.Taken) { t.Pot += p.Bet; p.Bet = 0; }
        }

        void FinishHand(GameTableState t)
        {
            if (!t.Playing) return;
            GatherBets(t);
            var live = t.Taken.Where(p => p.InPlay).ToList();
            while (live.Count > 1 && t.Board.Count < 5) t.Board.Add(Draw(t));
            var scores = live.ToDictionary(p => p, p => 0L);
            if (live.Count > 1)
            {
                TableSend(t, TableCardsLine(t));
                foreach (var p in live)
                {
                    scores[p] = HandScore(p.Cards.Concat(t.Board).ToList());
                    TableSend(t, "ALLPLAYERCARDS", p.No.ToString(), p.Email, $"{p.Cards[0]} {p.Cards[1]}");
                    TableSend(t, "CRDCOMBINATION", t.Id, HandNames[(int)(scores[p] >> 20)], p.No.ToString());
                }
            }
            // The pots (0 the main pot, then the side pots): each all-in of a player still in the hand caps a pot at what he put in;
            // a pot takes from everyone's chips in the hand up to its cap, and goes to the best hands among those still in it who matched it.
            var pots = new List<(double Amount, List<TableSeat> Eligible)>();
            double lower = 0;
            foreach (double cap in live.Where(p => p.AllIn).Select(p => p.InHand).Append(t.Taken.Max(p => p.InHand)).Distinct().OrderBy(c => c))
            {
                double amount = t.Taken.Sum(p => Math.Max(0, Math.Min(p.InHand, cap) - lower));
                var eligible = live.Where(p => !p.AllIn || p.InHand >= cap).ToList();
                if (pots.Count > 0 && (eligible.Count == 0 || eligible.SequenceEqual(pots[^1].Eligible))) pots[^1] = (pots[^1].Amount + amount, pots[^1].Eligible);
                else pots.Add((amount, eligible));
                lower = cap;
            }
            pots[0] = (pots[0].Amount + t.Pot - pots.Sum(p => p.Amount), pots[0].Eligible);   // what a player who left put in
            var won = new Dictionary<TableSeat, double>();
            List<TableSeat> winners = null;
            for (int i = 0; i < pots.Count; i++)
            {
                long best = pots[i].Eligible.Max(p => scores[p]);
                var potWinners = pots[i].Eligible.Where(p => scores[p] == best).ToList();
                double share = Math.Floor(pots[i].Amount / potWinners.Count * 100) / 100;
                TableSend(t, "SIDEPOT", i.ToString(), Account.Num(pots[i].Amount));
                TableSend(t, "MOVESIDEPOT", i.ToString(), potWinners[0].No.ToString());
                foreach (var w in potWinners)
                {
                    // The table splits the main pot between its winners' seats; a split side pot moves to its first winner.
                    if (i == 0 && potWinners.Count > 1) TableSend(t, "SPLIPLAYERCHIP", Account.Num(share), w.No.ToString());
                    w.Chips += share;
                    won[w] = won.GetValueOrDefault(w) + share;
                }
                winners ??= potWinners;
            }
            string split = winners.Count > 1 ? "SPLIT:" + string.Join(",", winners.Select(w => w.No)) : "";
            // The main pot's winners come last: the table moves the main pot to the seat of the last WINNER.
            foreach (var w in won.Keys.OrderBy(w => winners.Contains(w)))
            {
                string handName = live.Count > 1 ? HandNames[(int)(scores[w] >> 20)] : "";
                TableSend(t, "WINNER", w.Email, w.Name, w.No.ToString(), Account.Num(won[w]) + "#" + handName, t.Id, t.Hand.ToString(), Account.Num(t.Pot), "", "", "", "", winners.Contains(w) ? split : "");
                TableSend(t, "CREDIT", w.Email, w.No.ToString(), Account.Num(w.Chips));
            }
            t.Pot = 0; t.Playing = false;
            Later(t, Pace("NextHandDelayMs", 1500), tt =>
            {
                TableSend(tt, "CLEARINSTANCE", tt.Id);
                foreach (var p in tt.Taken.Where(p => p.SitOut && p.Cards != null)) TableSend(tt, "IS_SITOUT", p.No.ToString(), p.Email);
                foreach (var p in tt.Taken) p.Cards = null;
                var broke = tt.Taken.Where(p => p.Chips <= 0 && !OfferRebuy(tt, p)).ToList();
                foreach (var p in broke) CashOut(tt, p);
                if (tt.Tourney != null) TourneyPlayersOut(tt, broke);
                StartHandSoon(tt);
            });
        }

        static readonly string[] HandNames = { "High Card", "One Pair", "Two Pair", "Three of a Kind", "Straight", "Flush", "Full House", "Four of a Kind", "Straight Flush" };

        /// <summary>The best five of the cards: category &lt;&lt; 20, then up to five ranks of 4 bits each.</summary>
        public static long HandScore(IList<int> cards) => FiveScore(BestFive(cards));

        /// <summary>The five of the cards that score best.</summary>
        static int[] BestFive(IList<int> cards) =>
            Enumerable.Range(0, 1 << cards.Count).Where(m => System.Numerics.BitOperations.PopCount((uint)m) == 5)
                .Select(m => cards.Where((c, i) => (m >> i & 1) == 1).ToArray()).OrderByDescending(FiveScore).First();

        static long FiveScore(int[] five)
        {
            var ranks = five.Select(c => c % 13).OrderByDescending(r => r).ToArray();
            bool flush = five.All(c => c / 13 == five[0] / 13);
            var groups = ranks.GroupBy(r => r).OrderByDescending(g => g.Count()).ThenByDescending(g => g.Key).ToList();
            int high = ranks.Distinct().Count() == 5 && ranks[0] - ranks[4] == 4 ? ranks[0]
                     : ranks.SequenceEqual(new[] { 12, 3, 2, 1, 0 }) ? 3 : -1;
            int category = high >= 0 && flush ? 8 : groups[0].Count() == 4 ? 7 : groups[0].Count() == 3 && groups[1].Count() == 2 ? 6
                         : flush ? 5 : high >= 0 ? 4 : groups[0].Count() == 3 ? 3 : groups[0].Count() == 2 && groups[1].Count() == 2 ? 2
                         : groups[0].Count() == 2 ? 1 : 0;
            var order = high >= 0 ? new[] { high } : groups.Select(g => g.Key).ToArray();
            long score = category;
            for (int i = 0; i < 5; i++) score = (score << 4) | (uint)(i < order.Length ? order[i] + 1 : 0);
            return score;
        }
    }
}
