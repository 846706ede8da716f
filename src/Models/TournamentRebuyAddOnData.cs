/*
 * Plain data holder: costs, chip counts and times all stay text, and only the two flags are typed.
 */
namespace BriteNo.Models
{
    /// <summary>A tournament's rebuy / add-on offer as the table server sends it.</summary>
    public class TournamentRebuyAddOnData
    {
        public string HeaderText { get; set; }
        public string TotalTime { get; set; }
        /// <summary>
        /// Amounts arrive as strings, so any sum or comparison must parse them first.
        /// </summary>
        public string RubuyCost { get; set; }
        public string ChipsToAdded { get; set; }
        public string TotalRebuys { get; set; }
        public string EligibleBalance { get; set; }
        public string AddOnAmount { get; set; }
        public string AddOnChips { get; set; }
        public bool IsTwiseRebuy { get; set; }
        public bool IsDeactivateRebuy { get; set; }
    }
}
