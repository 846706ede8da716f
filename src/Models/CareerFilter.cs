namespace BriteNo.Models
{
    /// <summary>The career report asked of the web API: the game type and the report's days (MM/dd/yyyy).</summary>
    public class CareerFilter
    {
        public int UserId { get; set; }
        public int SkinID { get; set; }
        /// <summary>"G" cash games, "T" tournaments.</summary>
        public string FilterMainType { get; set; }
        public string FilterSubType { get; set; }
        public string TournamentType { get; set; }
        /// <summary>"D" day, "M" month, "L" last 7 days.</summary>
        public string ReportType { get; set; }
        public string RptStartDate { get; set; }
        public string RptEndDate { get; set; }
        public string RptGraphStartDate { get; set; }
        public string RptGraphEndDate { get; set; }
    }
}
