namespace BriteNo.Models
{
    /// <summary>The player's registration status for one tournament (GetTournamentRegStatus), with its bounty.</summary>
    public class TourRegData
    {
        /// <summary>"Y" while registration is open to this player.</summary>
        public string REGALWD { get; set; }
        public string IsRegistered { get; set; }
        /// <summary>The buy-in plus fee to pay, 0 for a freeroll.</summary>
        public string MinLimit { get; set; }
        public string BountyType { get; set; }
        public string BountyFee { get; set; }
        public string BountyPool { get; set; }
        public string BountyDesc { get; set; }
        public string BountyPlayer { get; set; }
    }
}
