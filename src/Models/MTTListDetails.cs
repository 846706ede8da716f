/*
 * A plain data holder with no logic that pairs a tournament with one of its tables and that
 * table's server address. The ids and the address use mixed types.
 */
using System.Collections.Generic;

namespace BriteNo.Models
{
    /// <summary>One running tournament table of the player, as GetMyActiveTableData lists it.</summary>
    public class MTTListDetails
    {
        public int TournamentID { get; set; }
        public string TournamentName { get; set; }
        public string TournamentType { get; set; }
        public string GameID { get; set; }
        public string GameType { get; set; }
        /// <summary>
        /// The table id is a string here, while TournamentID is an int, so combining or comparing
        /// the two needs a conversion.
        /// </summary>
        public string tableid { get; set; }
        public string TableName { get; set; }
        public string MoneyType { get; set; }
        public string Limit { get; set; }
        public string Maxplayers { get; set; }
        /// <summary>
        /// The address is kept as separate IP and Port fields, whereas ModelLobbyData holds its
        /// server as one "ip:port" string.
        /// </summary>
        public string IP { get; set; }
        public int Port { get; set; }
        public string CurrentLevel { get; set; }
        public string LevelTime { get; set; }
        public string StartDate { get; set; }
        public string ReBuyChips { get; set; }
        public string AddonChips { get; set; }
    }
}
