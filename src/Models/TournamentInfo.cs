using System.Collections.Generic;

namespace BriteNo.Models
{
    /// <summary>A tournament as the lobby and the tournament pages know it: its table server, stakes and levels.</summary>
    public class TournamentInfo
    {
        public string Tournamentid { get; set; }
        public string tableid { get; set; }
        public string TournamentName { get; set; }
        public string TourType { get; set; }
        public string GameID { get; set; }
        public string GameType { get; set; }
        public string MoneyType { get; set; }
        public string StakeType { get; set; }
        public string Maxplayers { get; set; }
        public string TourneyIP { get; set; }
        public string TourneyPORT { get; set; }
        public string TourStart { get; set; }
        public string CurrentLevel { get; set; }
        public string LevelTime { get; set; }
        public string ReBuyChips { get; set; }
        public string AddonChips { get; set; }
    }
}
