namespace BriteNo.Models
{
    /// <summary>
    /// A buy-in or reload request for a seat: the user's available credit, the table's
    /// min/max buy-in, the chips already on the table, the seat and the big blind (slider step).
    /// </summary>
    public class AskCreditData
    {
        public double Credit { get; set; }
        public double Min_Limit { get; set; }
        public double Max_Limit { get; set; }
        public double TableCredit { get; set; }
        public int SeatNo { get; set; }
        public double BigBlind { get; set; }
        /// <summary>True when the user opened the popup himself (reload), false when the server asked.</summary>
        public bool IsManually { get; set; }
    }
}
