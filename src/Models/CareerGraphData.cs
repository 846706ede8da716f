using System;

namespace BriteNo.Models
{
    /// <summary>The player's balance of one day, for the career graph.</summary>
    public class CareerGraphData
    {
        public DateTime GameDate { get; set; }
        public double Balance { get; set; }
    }
}
