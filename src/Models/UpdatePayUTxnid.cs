namespace BriteNo.Models
{
    /// <summary>Request of the web API's UpdateTransaction: the gateway's transaction id for a deposit order.</summary>
    public class UpdatePayUTxnid
    {
        public string OrderId { get; set; }
        public string TxnId { get; set; }
        public string hash { get; set; }
    }
}
