using System.Collections.Generic;

namespace BriteNo.Models
{
    /// <summary>The query of GetHomeTabTourney: the tournaments shown to this player.</summary>
    public class MTTTableFilter
    {
        public string SkinID { get; set; }
        public int UserId { get; set; }
    }
}
