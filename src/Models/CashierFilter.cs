/*
 * One class serves every cashier request, so its properties span the deposit, cash-out, bank, KYC
 * document and email forms; any property a request does not set stays null.
 */
namespace BriteNo.Models
{
    /// <summary>Request of the cashier's web API methods (GetDepositAmount, GetCashOutAmount, SaveKycDocument, …): the player and the fields of the form sent.</summary>
    public class CashierFilter
    {
        public int UserId { get; set; }
        public int SkinId { get; set; }
        public string NickName { get; set; }
        public string IPAddress { get; set; }
        /// <summary>
        /// Amount is a string, so the amount travels as the text given, with whatever digits and
        /// separators it holds.
        /// </summary>
        public string Amount { get; set; }
        public string PromoCode { get; set; }
        public string PaymentGatewayType { get; set; }
        public string Password { get; set; }
        public string BankID { get; set; }
        public string BankName { get; set; }
        public string AccountName { get; set; }
        public string AccountNumber { get; set; }
        public string IFSCCode { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string DocumentID { get; set; }
        public string DocumentImage { get; set; }
        public string DocumentName { get; set; }
        public string PANCardNumber { get; set; }
        public string AdharCardNumber { get; set; }
        public string Doc1Image { get; set; }
        public string Doc2Image { get; set; }
        public string OperationType { get; set; }
        public string OldEmailId { get; set; }
        public string NewEmailId { get; set; }
    }
}
