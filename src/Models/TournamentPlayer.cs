namespace BriteNo.Models
{
    /// <summary>One registered player in a tournament's details: rank, name, chips, table and payout.</summary>
    public class TournamentPlayer
    {
        public string Sr { get; set; }
        public string Players { get; set; }
        public string Chips { get; set; }
        public string ShowTableId { get; set; }
        public string TicketPayout { get; set; }
        public string Bounty { get; set; }
        public bool IsBounty { get; set; }
        public string ProfileImageURL { get; set; }
    }
}
