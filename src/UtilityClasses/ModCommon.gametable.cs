using System;
using System.Collections.Generic;
using BriteNo.Views.Lobby;

namespace BriteNo.UtilityClasses
{
    public static partial class ModCommon
    {
        /// <summary>The open tables, by table id (or "tournamentid-tableid"), with their page.</summary>
        public static Dictionary<string, object> ActiveGameList = new Dictionary<string, object>();
        public static int MaxTableOpenCount = 4;
        /// <summary>True while the game tab shows a table.</summary>
        public static bool IsGameTableOpen;
        /// <summary>The channel through which the lobby pages hand a table to open to MultiGameTable.</summary>
        public static ObjInvokeGameTable ImplemultiTable;
        /// <summary>"Y" when a seated player may reload an amount below the table's minimum.</summary>
        public static string allowBelowMinRealodCredit = "Y";

        /// <summary>Chat rules of the session: the user is banned from chat; "Y": seated players may not chat; "N": watchers may not.</summary>
        public static bool IsChatBan;
        public static string BlockTableChat = "N";
        public static string AllowWatcherChat = "Y";

        /// <summary>The name plate image in a note colour ("#RRGGBB").</summary>
        public static string GetColorImageBG(string colorValue) => "name_chips_" + colorValue.TrimStart('#').ToLowerInvariant() + ".png";

        /// <summary>Writes an event to the trace with its level ("I" information, "E" error).</summary>
        public static void LogEvents(string message, string level) => TraceLog(level + " " + message);

        /// <summary>The table server ("ip:port") of each game, as the lobby data last gave it.</summary>
        static readonly Dictionary<GameType, string> TableServers = new Dictionary<GameType, string>();

        /// <summary>Remembers the table server the lobby named for a game ("ip:port").</summary>
        public static void SetTableServer(string GameID, string TableServer)
        {
            try
            {
                if (!string.IsNullOrEmpty(TableServer) && int.TryParse(GameID, out int id))
                {
                    TableServers[(GameType)id] = TableServer;
                }
            }
            catch (Exception ex)
            {
                TraceLog("Error ModCommon-SetTableServer " + ex.Message);
            }
        }

        /// <summary>The table server of a game as { ip, port }; any known server when the game has none of its own.</summary>
        public static string[] GetServerIPPort(GameType gameType)
        {
            string server;
            if (!TableServers.TryGetValue(gameType, out server))
            {
                foreach (var item in TableServers.Values) { server = item; break; }
            }
            if (string.IsNullOrEmpty(server))
            {
                throw new InvalidOperationException("No table server known for game " + gameType);
            }
            return server.Split(':');
        }

        /// <summary>An amount shortened with K/M/B: 1500 → "1.5K".</summary>
        public static string ToKMB(double num)
        {
            return (string)new BigNumberToKMBConverter().Convert(num, typeof(string), null, App.CustCultureInfo);
        }

        /// <summary>A ToKMB text made safe to show: empty or "NaN" becomes "0".</summary>
        public static string ToValidKMB(string value)
        {
            return string.IsNullOrEmpty(value) || value == "NaN" ? "0" : value;
        }

        /// <summary>The image of a deck card (0–51: suit * 13 + rank, rank 0 = "2" … 12 = "A") in the deck the player chose; no card for any other number.</summary>
        public static string GetDeckCard(int card)
        {
            if (card < 0 || card > 51)
            {
                return Models.GameTableCard.BLANKIMAGE;
            }
            return SettingsImplementationChanges.CARDDECK + "_" + card;
        }
    }
}
