using System.Collections.Generic;

namespace BriteNo.Views.Cashier
{
    /// <summary>The saved bank account picked in BankListPopup: its names and indices.</summary>
    public delegate void SavedBankMenuCommandDelegate(List<string> BankNames, List<int> Index);
}
