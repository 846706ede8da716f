namespace BriteNo
{
    public partial class App
    {
        /// <summary>The payment gateway's page is open; PaymentType says for what ("DEPOSIT").</summary>
        public static bool IsOpenPaymentGatewayPopup;
        public static string PaymentType = "";
        /// <summary>The deposit web page is open.</summary>
        public static bool IsOpenDepositWebview;
    }
}
