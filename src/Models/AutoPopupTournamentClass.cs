namespace BriteNo.Models
{
    /// <summary>A running tournament of the player, queued for the popup that offers to open its table.</summary>
    public class AutoPopupTournamentClass
    {
        public string TournamentId { get; set; }
        public string TournamentName { get; set; }
        public string TournamentGameType { get; set; }
        public string TournamentCheckBoxImage { get; set; }
        public bool IsTourneyChecked { get; set; }
    }
}
