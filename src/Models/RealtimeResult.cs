namespace BriteNo.Models
{
    /// <summary>One player's session at a table: what he brought in, what he has, and the difference.</summary>
    public class RealtimeResult
    {
        public string PlayerName { get; set; }
        public double BuyIn { get; set; }
        public double Credit { get; set; }
        public double Result { get; set; }
        public int Hands { get; set; }
    }
}
