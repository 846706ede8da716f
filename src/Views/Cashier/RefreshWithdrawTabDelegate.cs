namespace BriteNo.Views.Cashier
{
    /// <summary>Asks the cashier to reload its withdraw tab (after a pending request was cancelled).</summary>
    public delegate void RefreshWithdrawTabDelegate();
}
