namespace BriteNo.Models
{
    /// <summary>A ticket of the player's that a tournament accepts (GetTourTicketList).</summary>
    public class TournamentTicket
    {
        public string TicketNo { get; set; }
        public string TicketName { get; set; }
    }
}
