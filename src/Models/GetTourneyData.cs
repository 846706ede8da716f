/*
 * A plain data holder with no behaviour; every figure except the player list arrives as a string,
 * so any arithmetic on stacks, levels or prizes needs parsing first.
 */
using System.Collections.Generic;

namespace BriteNo.Models
{
    /// <summary>A tournament's running data (GetTourneyInfoData): structure, prize pool, stacks and its players.</summary>
    public class GetTourneyData
    {
        public string Gametype { get; set; }
        public string Limit { get; set; }
        public string MoveTime { get; set; }
        public string BonusTime { get; set; }
        public string CurrentLevel { get; set; }
        public string NextLevel { get; set; }
        public string CurrentPlacesPaid { get; set; }
        public string TotalPrize { get; set; }
        public string LargestStack { get; set; }
        public string AverageStack { get; set; }
        /// <summary>
        /// It has no initializer, so it stays null until assigned.
        /// </summary>
        public List<TournamentPlayer> PlayerList { get; set; }
    }
}
