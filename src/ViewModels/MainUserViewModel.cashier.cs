namespace BriteNo.ViewModels
{
    public partial class MainUserViewModel
    {
        bool _IsAllowRedeemvipChips = true;
        /// <summary>The player may redeem VIP points now (off while a redeem is under way).</summary>
        public bool IsAllowRedeemvipChips { get { return _IsAllowRedeemvipChips; } set { SetProperty(ref _IsAllowRedeemvipChips, value); } }
    }
}
