// Stands in for the game's servers: a tournament's table. When a tournament starts its registered players (and the
// robots the data registers) sit at one table with the starting chips; the table server's plain dealer plays it with
// the blinds of the tournament's levels, raised every TourneyLevelSeconds (data/gametable.json). A player who loses
// his chips is out: TOURNAMENTPAYOUT tells him his place and prize (paid to his balance); the last one left wins
// and the table hears TOURNAMENTFINISHED.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace BriteNo.GameServer
{
    public partial class Server
    {
        // TourID → its running table
        readonly Dictionary<string, GameTableState> tourneyTables = new Dictionary<string, GameTableState>();

        GameTableState TourneyTable(string tourId) { lock (tourneyTables) return tourneyTables.TryGetValue(tourId ?? "", out var t) ? t : null; }

        string RobotName(int id) => ((string)gameTableData["Robot"]?["Name"] ?? "Robot") + (id < -1 ? " " + -id : "");

        List<string> Levels(JObject t) => (t["Levels"] as JArray ?? new JArray()).Select(l => (string)l).DefaultIfEmpty("10/20").ToList();

        /// <summary>The blinds now played ("small/big"): the running table's level, else the first.</summary>
        string CurrentLevel(JObject t) => Levels(t)[TourneyTable((string)t["TourID"])?.Level ?? 0];

        /// <summary>Seats the players (in the order they registered) with the starting chips at the tournament's table.</summary>
        void SeatTourney(JObject t, List<int> players)
        {
            var blinds = Levels(t)[0].Split('/');
            var table = new GameTableState
            {
                Id = "1", Name = (string)t["TourName"], GameID = (string)t["GameID"], Max = Math.Max(int.Parse((string)t["Maxplayers"]), players.Count),
                SB = double.Parse(blinds[0], CultureInfo.InvariantCulture), BB = double.Parse(blinds[1], CultureInfo.InvariantCulture),
                Session = 1000 + dealerRandom.Next(9000), Tourney = t, LevelEnds = DateTime.UtcNow.AddSeconds(Pace("TourneyLevelSeconds", 60))
            };
            table.Seats = new TableSeat[table.Max + 1];
            int seat = 0;
            foreach (int id in players)
            {
                Account a; lock (accounts) a = accounts.FirstOrDefault(x => x.UserId == id);
                table.Seats[++seat] = new TableSeat
                {
                    No = seat, IsRobot = a == null, Email = a?.UserEmail ?? "robot" + -id + "@table", Name = a?.UserName ?? RobotName(id), Chips = (double)t["StartChips"]
                };
            }
            lock (tourneyTables) tourneyTables[(string)t["TourID"]] = table;
            Later(table, Pace("TourneyLevelSeconds", 60) * 1000, NextLevel);
        }

        /// <summary>The blinds go up a level (from the next hand), until the last level.</summary>
        void NextLevel(GameTableState t)
        {
            if ((string)t.Tourney["Status"] != "Running") return;
            var levels = Levels(t.Tourney);
            if (t.Level < levels.Count - 1)
            {
                var blinds = levels[++t.Level].Split('/');
                t.SB = double.Parse(blinds[0], CultureInfo.InvariantCulture);
                t.BB = double.Parse(blinds[1], CultureInfo.InvariantCulture);
                TableSend(t, "LEVEL", blinds[0], blinds[1], "0");
            }
            t.LevelEnds = DateTime.UtcNow.AddSeconds(Pace("TourneyLevelSeconds", 60));
            TableSend(t, "LEVELTIME", Pace("TourneyLevelSeconds", 60).ToString());
            Later(t, Pace("TourneyLevelSeconds", 60) * 1000, NextLevel);
        }

        /// <summary>A player (or a watcher) opened the table: the level, its time left and his rank; play starts.</summary>
        void TourneyJoined(GameTableState t, LobbyConnection c)
        {
            c.Send($"LEVEL\t{Account.Num(t.SB)}\t{Account.Num(t.BB)}\t0");
            c.Send($"LEVELTIME\t{Math.Max(0, (int)(t.LevelEnds - DateTime.UtcNow).TotalSeconds)}");
            SendRanks(t);
            StartHandSoon(t);
        }

        /// <summary>MYRANK rank/players to each player at the table: his place by chips.</summary>
        void SendRanks(GameTableState t)
        {
            var order = t.Taken.OrderByDescending(s => s.Chips).ToList();
            foreach (var s in order.Where(s => s.Connection != null))
                s.Connection.Send($"MYRANK\t{order.IndexOf(s) + 1}/{order.Count}");
        }

        /// <summary>The players who lost their chips this hand are out in the places left; one player left wins.</summary>
        void TourneyPlayersOut(GameTableState t, List<TableSeat> broke)
        {
            int left = t.Taken.Count();
            for (int i = 0; i < broke.Count; i++) Finish(t, broke[i], left + broke.Count - i);
            if (left == 1)
            {
                var winner = t.Taken.First();
                Finish(t, winner, 1);
                t.Tourney["Status"] = "Finished";
                lock (tourneyTables) tourneyTables.Remove((string)t.Tourney["TourID"]);
                TableSend(t, "TOURNAMENTFINISHED", winner.Email);
            }
            else if (broke.Count > 0) SendRanks(t);
        }

        /// <summary>TOURNAMENTPAYOUT tourname place prize to the player; the prize (his place's share of the pool) goes to his balance.</summary>
        void Finish(GameTableState t, TableSeat s, int place)
        {
            var prizes = (t.Tourney["Prizes"] as JArray ?? new JArray()).Select(p => double.Parse(((string)p).TrimEnd('%'), CultureInfo.InvariantCulture)).ToList();
            double prize = place <= prizes.Count ? Math.Floor(Pool(t.Tourney, Registered(t.Tourney)) * prizes[place - 1]) / 100 : 0;
            var account = s.IsRobot ? null : FindAccount(s.Email);
            if (account == null) return;
            lock (account) account.PlayerChip += prize;
            s.Connection?.Send($"TOURNAMENTPAYOUT\t{t.Tourney["TourName"]}\t{place}\t{Account.Num(prize)}");
            SendToPlayer(account.UserEmail, CreditInfo(account));
        }
    }
}
