/*
 * Plain data holder with no logic of its own; several criteria are string arrays so that more than
 * one choice can be sent at once, and skin and player are integer ids.
 */
using System.Collections.Generic;

namespace BriteNo.Models
{
    /// <summary>The cash-table query the lobby sends to GetRingGameTablesNew, from the current LobbyFilters.</summary>
    public class TableFilter
    {
        /// <summary>
        /// Array criteria are passed through as given; nothing here guards against null or empty
        /// arrays.
        /// </summary>
        public string[] GameSpeed { get; set; }
        public string PT { get; set; }
        public string HE { get; set; }
        public string HF { get; set; }
        public string[] Limit { get; set; }
        public string MoneyType { get; set; }
        public string[] Players { get; set; }
        public int SkinID { get; set; }
        public string[] Stakes { get; set; }
        public string[] GameTableType { get; set; }
        public string PlayerName { get; set; }
        public string Anonym { get; set; }
        public string BB { get; set; }
        public int PlayerID { get; set; }
    }
}
