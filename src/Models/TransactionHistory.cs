using System;

namespace BriteNo.Models
{
    /// <summary>One row of the cashier's transaction history: deposit, withdrawal, cancelled withdrawal, redeem.</summary>
    public class TransactionHistory
    {
        public string TYPE { get; set; }
        public double Amount { get; set; }
        public DateTime DATE { get; set; }
        public string REFERENCE { get; set; }
    }
}
