// Stands in for the game's servers: the tournaments (lobby list, details, registration status, tickets) from
// data/tourney.json, REGISTERPLAYER/UNREGISTERPLAYER on the lobby socket, and OPENTOURNAMENTTABLE pushed to the
// registered players when a tournament starts.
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
        List<JObject> tourneys = new List<JObject>();
        JArray tourneyTickets = new JArray();
        // TourID → UserId → how the player paid ("O" freeroll, "RM" chips, "TC" tourney chips, "VP" VIP points, "TK" ticket:<no>)
        readonly Dictionary<long, Dictionary<int, string>> registrations = new Dictionary<long, Dictionary<int, string>>();
        Timer tourneyStartTimer;

        void AddtourneyMethods()
        {
            var data = ReadJson<JObject>("tourney.json") ?? new JObject();
            DateTime now = DateTime.UtcNow;
            foreach (JObject t in data["Tournaments"] as JArray ?? new JArray())
            {
                t["StartAndTime"] = now.AddSeconds((double?)t["StartInSeconds"] ?? 0).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                registrations[(long)t["TourID"]] = (t["UserIds"] as JArray ?? new JArray()).ToDictionary(u => (int)u, u => "O");
                // Robots (negative ids) hold the seats the data gives them from the start.
                for (int r = 1; r <= ((int?)t["Robots"] ?? 0); r++) registrations[(long)t["TourID"]][-r] = "O";
                tourneys.Add(t);
            }
            tourneyTickets = data["Tickets"] as JArray ?? new JArray();

            ApiMethods["GetHomeTabTourney"] = b => new JObject { ["MTTList"] = new JArray(tourneys.Where(t => SameMoney(b, (string)t["MoneyType"])).Select(LobbyRow)) };
            ApiMethods["GetTournamentInfo"] = b => TourneyOf(b) is JObject t ? (object)TableInfo(t, UserIdOf(b)) : false;
            ApiMethods["GetTourneyInfoData"] = b => TourneyOf(b) is JObject t ? (object)InfoData(t) : false;
            ApiMethods["GetTournamentRegStatus"] = b => TourneyOf(b) is JObject t ? (object)RegStatus(t, UserIdOf(b)) : false;
            ApiMethods["GetTourTicketList"] = b => new JArray(tourneyTickets.Where(k => (int)k["UserId"] == UserIdOf(b)
                && k["TourIDs"].Any(id => (string)id == (string)b["TourId"])).Select(k => new JObject { ["TicketNo"] = k["TicketNo"], ["TicketName"] = k["TicketName"] }));
            LobbyCommands["REGISTERPLAYER"] = RegisterTourneyPlayer;
            LobbyCommands["UNREGISTERPLAYER"] = UnregisterTourneyPlayer;
            tourneyStartTimer = new Timer(_ => StartDueTourneys(), null, 1000, 1000);
        }

        static int UserIdOf(JObject b) => (int?)(b["UserId"] ?? b["PlayerID"]) ?? 0;
        JObject TourneyOf(JObject b) => TourneyById((string)(b["TourId"] ?? b["TourID"]));
        JObject TourneyById(string id) { lock (registrations) return tourneys.FirstOrDefault(t => (string)t["TourID"] == id); }
        int Registered(JObject t) { lock (registrations) return registrations[(long)t["TourID"]].Count; }
        static double Fee(JObject t) => ((string)t["BuyIn"] ?? "0-0").Split('-').Sum(p => double.Parse(p, CultureInfo.InvariantCulture));

        /// <summary>A lobby row: the tournament with its players count, buy-in text and whether it is full.</summary>
        JObject LobbyRow(JObject t)
        {
            var row = (JObject)t.DeepClone();
            row.Remove("UserIds");
            int count = Registered(t), max = (int)t["MaxEntries"];
            row["Tournamentid"] = t["TourID"].ToString();
            row["TournamentName"] = t["TourName"];
            row["Players"] = count + "/" + max;
            row["IsFull"] = count >= max;
            row["BuyInPts"] = (string)t["IsFreeRoll"] == "Y" ? "Freeroll" : ((string)t["BuyIn"]).Replace("-", "+");
            row["ShowGameType"] = (string)t["StakeType"] == "PL" ? "TourneyGamePLO" : "TourneyGameNLH";
            return row;
        }

        /// <summary>The email a registered player (a robot: a negative id) sits under at the tournament's tables.</summary>
        string SeatEmail(int id) { lock (accounts) return accounts.FirstOrDefault(a => a.UserId == id)?.UserEmail ?? "robot" + -id + "@table"; }

        /// <summary>The table where the player sits in the tournament, else its first.</summary>
        string TableIdOf(JObject t, int userId)
        {
            string email; lock (accounts) email = accounts.FirstOrDefault(a => a.UserId == userId)?.UserEmail;
            var tables = TablesOf(t);
            return (tables.FirstOrDefault(x => { lock (x) return SeatOf(x, email) != null; }) ?? tables.FirstOrDefault())?.Id ?? "1";
        }

        /// <summary>What a client needs to open the tournament's table (the table server is this stand-in's socket).</summary>
        JObject TableInfo(JObject t, int userId) => new JObject
        {
            ["Tournamentid"] = t["TourID"].ToString(), ["tableid"] = TableIdOf(t, userId), ["TournamentName"] = t["TourName"], ["TourType"] = t["TourType"],
            ["GameID"] = t["GameID"], ["GameType"] = t["GameType"], ["MoneyType"] = t["MoneyType"], ["StakeType"] = t["StakeType"],
            ["Maxplayers"] = t["Maxplayers"], ["TourneyIP"] = "127.0.0.1", ["TourneyPORT"] = SocketPort.ToString(), ["TourStart"] = t["StartAndTime"],
            ["CurrentLevel"] = CurrentLevel(t), ["LevelTime"] = t["LevelTime"], ["ReBuyChips"] = t["StartChips"].ToString(), ["AddonChips"] = t["StartChips"].ToString()
        };

        /// <summary>The structure, prize pool (buy-ins of the registered players, at least the guarantee) and the players.</summary>
        JObject InfoData(JObject t)
        {
            List<int> players;
            lock (registrations) players = registrations[(long)t["TourID"]].Keys.ToList();
            var levels = (t["Levels"] as JArray ?? new JArray()).Select(l => (string)l).ToList();
            var prizes = (t["Prizes"] as JArray ?? new JArray()).Select(p => (string)p).ToList();
            double pool = Pool(t, players.Count);
            long chips = (long)t["StartChips"];
            // The stacks at the running tables (a player out has none), else each player's starting chips; the players ranked by them.
            var tables = TablesOf(t);
            var seats = tables.SelectMany(x => { lock (x) return x.Taken.ToDictionary(s => s.Email, s => s.Chips); }).ToDictionary(s => s.Key, s => s.Value);
            var stacks = tables.Count > 0 ? seats.Values.ToList() : players.Select(_ => (double)chips).ToList();
            double ChipsOf(int id) => tables.Count == 0 ? chips : seats.TryGetValue(SeatEmail(id), out double c) ? c : 0;
            players = players.OrderByDescending(ChipsOf).ToList();
            int n = 0;
            return new JObject
            {
                ["Gametype"] = t["GameType"], ["Limit"] = t["StakeType"], ["MoveTime"] = t["MoveTime"], ["BonusTime"] = t["BonusTime"],
                ["CurrentLevel"] = CurrentLevel(t), ["NextLevel"] = levels.SkipWhile(l => l != CurrentLevel(t)).Skip(1).FirstOrDefault() ?? "-",
                ["CurrentPlacesPaid"] = prizes.Count.ToString(), ["TotalPrize"] = pool.ToString(CultureInfo.InvariantCulture),
                ["LargestStack"] = Account.Num(stacks.DefaultIfEmpty(0).Max()), ["AverageStack"] = Account.Num(stacks.DefaultIfEmpty(0).Average()),
                ["PlayerList"] = new JArray(players.Select(id =>
                {
                    Account a; lock (accounts) a = accounts.FirstOrDefault(x => x.UserId == id);
                    n++;
                    return new JObject
                    {
                        ["Sr"] = n.ToString(), ["Players"] = a?.UserName ?? RobotName(id), ["Chips"] = Account.Num(ChipsOf(id)), ["ShowTableId"] = TableIdOf(t, id),
                        ["TicketPayout"] = n <= prizes.Count ? prizes[n - 1] : "-", ["IsBounty"] = (bool?)t["IsBounty"] ?? false,
                        ["Bounty"] = (string)t["BountyFee"] ?? "", ["ProfileImageURL"] = a?.ProfileImageSource ?? ""
                    };
                }))
            };
        }

        /// <summary>The prize pool: the buy-ins of the registered players, at least the guarantee.</summary>
        static double Pool(JObject t, int players) => Math.Max(players * Fee(t), double.Parse((string)t["WinningAmt"] ?? "0", CultureInfo.InvariantCulture));

        JObject RegStatus(JObject t, int userId)
        {
            bool registered;
            lock (registrations) registered = registrations[(long)t["TourID"]].ContainsKey(userId);
            string status = (string)t["Status"];
            bool open = (status == "Registering" || status == "Late Reg") && Registered(t) < (int)t["MaxEntries"];
            return new JObject
            {
                ["REGALWD"] = open && !registered ? "Y" : "N", ["IsRegistered"] = registered ? "Y" : "N",
                ["MinLimit"] = Fee(t).ToString(CultureInfo.InvariantCulture),
                ["BountyType"] = t["BountyType"] ?? "", ["BountyFee"] = t["BountyFee"] ?? "", ["BountyPool"] = t["BountyFee"] == null ? "" : Account.Num(Registered(t) * double.Parse((string)t["BountyFee"], CultureInfo.InvariantCulture)),
                ["BountyDesc"] = t["BountyDesc"] ?? "", ["BountyPlayer"] = t["BountyPlayer"] ?? ""
            };
        }

        /// <summary>
        /// REGISTERPLAYER\t&lt;TourID&gt;\t&lt;email&gt;\t&lt;ticket|FREEROLLTICKET|&gt;\tR\t&lt;IP&gt;\t&lt;O|RM|TC|VP|TK&gt;\t&lt;device&gt;: the fee is taken
        /// from the account as chosen; reply REGISTERPLAYER\tOK\t&lt;TourID&gt; or REGISTERPLAYER\tFAILED\t&lt;TourID&gt;\t&lt;reason&gt;.
        /// </summary>
        void RegisterTourneyPlayer(LobbyConnection c, string[] f)
        {
            string id = f.Length > 1 ? f[1] : "";
            var t = TourneyById(id);
            var a = c.Account;
            string how = f.Length > 6 ? f[6] : "RM", ticket = f.Length > 3 ? f[3] : "";
            string Fail(string why) { c.Send($"REGISTERPLAYER\tFAILED\t{id}\t{why}"); return null; }
            if (t == null) { Fail("Tournament not found."); return; }
            lock (registrations)
                lock (accounts)
                {
                    var regs = registrations[(long)t["TourID"]];
                    if (regs.ContainsKey(a.UserId)) { Fail("You are already registered."); return; }
                    if ((string)RegStatus(t, a.UserId)["REGALWD"] != "Y") { Fail("Registration is closed."); return; }
                    double Cost(string field) => (double?)t[field] ?? 0;
                    switch (how)
                    {
                        case "O":
                            if ((string)t["IsFreeRoll"] != "Y") { Fail("This tournament is not a freeroll."); return; }
                            break;
                        case "RM":
                            if (a.PlayerChip < Fee(t)) { Fail("Insufficient balance."); return; }
                            a.PlayerChip -= Fee(t);
                            break;
                        case "TC":
                            if ((bool?)t["IsAllowRegWithTournyChip"] != true || a.PlayerTourneyChips < Cost("TourneyChips")) { Fail("Insufficient tournament chips."); return; }
                            a.PlayerTourneyChips -= Cost("TourneyChips");
                            break;
                        case "VP":
                            if ((bool?)t["IsAllowRegWithVIPPoints"] != true || a.VIPChips < Cost("VipPoints")) { Fail("Insufficient VIP points."); return; }
                            a.VIPChips -= Cost("VipPoints");
                            break;
                        case "TK":
                            var k = tourneyTickets.FirstOrDefault(x => (int)x["UserId"] == a.UserId && (string)x["TicketNo"] == ticket && x["TourIDs"].Any(i => (string)i == id));
                            if (k == null) { Fail("Ticket not found."); return; }
                            k.Remove();
                            how = "TK:" + ticket + ":" + k["TicketName"];
                            break;
                        default:
                            Fail("Unknown payment."); return;
                    }
                    regs[a.UserId] = how;
                }
            c.Send($"REGISTERPLAYER\tOK\t{id}");
        }

        /// <summary>UNREGISTERPLAYER\t&lt;TourID&gt;\tM: the fee goes back the way it was paid; reply UNREGISTERPLAYER\tOK|FAILED\t&lt;TourID&gt;[\t&lt;reason&gt;].</summary>
        void UnregisterTourneyPlayer(LobbyConnection c, string[] f)
        {
            string id = f.Length > 1 ? f[1] : "";
            var t = TourneyById(id);
            var a = c.Account;
            lock (registrations)
                lock (accounts)
                {
                    string how = null;
                    if (t == null || !registrations[(long)t["TourID"]].TryGetValue(a.UserId, out how) || (string)t["Status"] == "Running")
                    {
                        c.Send($"UNREGISTERPLAYER\tFAILED\t{id}\t{(t == null ? "Tournament not found." : how == null ? "You are not registered." : "The tournament is running.")}");
                        return;
                    }
                    registrations[(long)t["TourID"]].Remove(a.UserId);
                    double Cost(string field) => (double?)t[field] ?? 0;
                    if (how == "RM") a.PlayerChip += Fee(t);
                    else if (how == "TC") a.PlayerTourneyChips += Cost("TourneyChips");
                    else if (how == "VP") a.VIPChips += Cost("VipPoints");
                    else if (how.StartsWith("TK:"))
                    {
                        var parts = how.Split(':');
                        tourneyTickets.Add(new JObject { ["UserId"] = a.UserId, ["TicketNo"] = parts[1], ["TicketName"] = parts[2], ["TourIDs"] = new JArray(t["TourID"]) });
                    }
                }
            c.Send($"UNREGISTERPLAYER\tOK\t{id}");
        }

        /// <summary>
        /// A tournament whose start time has come (a sit-and-go when it is full) starts: its status turns Running and each
        /// registered player gets OPENTOURNAMENTTABLE\t&lt;TourID&gt;\t&lt;name&gt;\t&lt;id~name~GameID~GameType~Maxplayers~StakeType~IP~port~tableid&gt;.
        /// </summary>
        void StartDueTourneys()
        {
            if (!IsRunning) return;
            var started = new List<(JObject t, List<int> players)>();
            lock (registrations)
                foreach (var t in tourneys.Where(x => (string)x["Status"] == "Registering" || (string)x["Status"] == "Late Reg"))
                {
                    var players = registrations[(long)t["TourID"]].Keys.ToList();
                    bool due = (bool)t["IsSTT"] ? players.Count >= (int)t["MaxEntries"]
                        : DateTime.UtcNow >= DateTime.ParseExact((string)t["StartAndTime"], "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                    if (!due) continue;
                    t["Status"] = "Running";
                    started.Add((t, players));
                }
            foreach (var (t, players) in started)
            {
                SeatTourney(t, players);
                foreach (int id in players.Where(id => id > 0))
                {
                    string email; lock (accounts) email = accounts.FirstOrDefault(a => a.UserId == id)?.UserEmail;
                    if (email != null) SendToPlayer(email, string.Join("\t", "OPENTOURNAMENTTABLE", t["TourID"], t["TourName"], string.Join("~", t["TourID"], t["TourName"], t["GameID"],
                        t["GameType"], t["Maxplayers"], t["StakeType"], "127.0.0.1", SocketPort, TableIdOf(t, id))));
                }
            }
        }
    }
}
