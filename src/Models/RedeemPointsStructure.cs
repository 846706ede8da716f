namespace BriteNo.Models
{
    /// <summary>One step of the VIP redeem structure: from Points points, PointsperRewardCredit points give one credit (CreditEarn in all).</summary>
    public class RedeemPointsStructure
    {
        public double Points { get; set; }
        public double CreditEarn { get; set; }
        public double PointsperRewardCredit { get; set; }
    }
}
