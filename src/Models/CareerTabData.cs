using System.Collections.Generic;

namespace BriteNo.Models
{
    /// <summary>The career report of one game type: totals, rates in percent, the sessions and the balance per day.</summary>
    public class CareerTabData : OnSuccesCall
    {
        public int TotalGames { get; set; }
        public int TotalWinner { get; set; }
        public int TotalHands { get; set; }
        public double VPIP { get; set; }
        public double PFR { get; set; }
        public double WTSD { get; set; }
        public double WSSD { get; set; }
        public double BET3 { get; set; }
        public double CBET { get; set; }
        public List<CareerClubGame> CareerClubGameList { get; set; } = new List<CareerClubGame>();
        public List<CareerGraphData> CareerGraphDataList { get; set; } = new List<CareerGraphData>();
    }
}
