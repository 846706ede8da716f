using System.Collections.Generic;

namespace BriteNo.Views.Cashier
{
    /// <summary>The bank picked in BankListPopup for a new bank account: its ids and names.</summary>
    public delegate void BankMenuCommandDelegate(List<string> BankIds, List<string> BankNames);
}
