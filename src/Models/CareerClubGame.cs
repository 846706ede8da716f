using System;

namespace BriteNo.Models
{
    /// <summary>One session of the career report's list.</summary>
    public class CareerClubGame
    {
        public DateTime StartDate { get; set; }
        public string Sessionid { get; set; }
        public int HandsCount { get; set; }
        public double Balance { get; set; }
    }
}
