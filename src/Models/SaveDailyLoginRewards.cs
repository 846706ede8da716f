namespace BriteNo.Models
{
    /// <summary>The credit of a day's login reward to the player (API SaveDailyRewardsChips).</summary>
    public class SaveDailyLoginRewards
    {
        public int SkinId { get; set; }
        public string FromType { get; set; }
        public string ToType { get; set; }
        public int ToID { get; set; }
        public string TransType { get; set; }
        public double CreditAmount { get; set; }
        public string Details { get; set; }
        public string IP { get; set; }
        public double ToCurrentCredit { get; set; }
        public string LoginDay { get; set; }
    }
}
