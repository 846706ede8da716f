using BriteNo.ViewModels.Cashier;

namespace BriteNo.Views.Cashier
{
    /// <summary>The bank picked in BankListPopup for a deposit.</summary>
    public delegate void SelectDeposiBankCommandDelegate(CashierViewModel.AllBanks SelectedBank);
}
