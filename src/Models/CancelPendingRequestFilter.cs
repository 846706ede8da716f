namespace BriteNo.Models
{
    /// <summary>Request of the web API's CancelPendingRequest: the withdrawal request to cancel.</summary>
    public class CancelPendingRequestFilter
    {
        public int SkinId { get; set; }
        public string RequestId { get; set; }
        public string TransactionId { get; set; }
        public string NickName { get; set; }
        public string IPAddress { get; set; }
    }
}
