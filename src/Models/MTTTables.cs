using System.Collections.Generic;

namespace BriteNo.Models
{
    /// <summary>The tournaments GetHomeTabTourney answers with.</summary>
    public class MTTTables
    {
        public List<TournamentInfo> MTTList { get; set; }
    }
}
