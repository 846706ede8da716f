namespace BriteNo.Models
{
    /// <summary>One day of the daily login rewards.</summary>
    public class DailyLoginRewardsDay
    {
        public string Day { get; set; }
        public string Chips { get; set; }
        public string ChipImage { get; set; }
    }
}
