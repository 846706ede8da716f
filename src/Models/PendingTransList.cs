namespace BriteNo.Models
{
    /// <summary>One pending withdrawal request of the player, a row of CancelWithdrawRequest's list.</summary>
    public class PendingTransList
    {
        public string RequestId { get; set; }
        public string TransId { get; set; }
        public double Amount { get; set; }
        public string Status { get; set; }
        public System.DateTime WithdrawDate { get; set; }
    }
}
