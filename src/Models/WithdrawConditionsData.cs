namespace BriteNo.Models
{
    /// <summary>What a withdrawal request comes to, shown in WithdrawConfirmPopup before the player confirms it.</summary>
    public class WithdrawConditionsData
    {
        public string WithdrawAmount { get; set; }
        public string ActualWithdraw { get; set; }
        public string WagerCharge { get; set; }
        public string AccumWagere { get; set; }
        public string ExpectedVIPPoint { get; set; }
        public string AccumVIP { get; set; }
        public string TDSAmount { get; set; }
        public string TotalWithdrawal { get; set; }
        public string TotalDeposit { get; set; }
    }
}
