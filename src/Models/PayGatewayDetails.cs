namespace BriteNo.Models
{
    /// <summary>The payment gateway's form for one deposit order (PayU style): key, salt, amount, payer, return URLs; Param4 is the gateway's address.</summary>
    public class PayGatewayDetails
    {
        public string Param1 { get; set; }
        public string Param2 { get; set; }
        public string Param3 { get; set; }
        public string Param4 { get; set; }
        public string Hash1 { get; set; }
        public string Udf1 { get; set; }
        public string Udf2 { get; set; }
        public string TotalAmount { get; set; }
        public string ProductInfo { get; set; }
        public string Firstname { get; set; }
        public string Email { get; set; }
        public string Mobile { get; set; }
        public string SUCCESS_URL { get; set; }
        public string FAILED_URL { get; set; }
    }
}
