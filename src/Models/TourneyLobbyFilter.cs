namespace BriteNo.Models
{
    /// <summary>The filter of the calls about one tournament (GetTournamentInfo, GetTourneyInfoData).</summary>
    public class TourneyLobbyFilter
    {
        public string TourId { get; set; }
        public string SkinID { get; set; }
        public int UserId { get; set; }
    }
}
