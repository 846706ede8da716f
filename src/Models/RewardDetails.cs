using System.Collections.Generic;

namespace BriteNo.Models
{
    /// <summary>The rewards page the gift icon opens, from GetRewards; Version tells a new page from one already seen.</summary>
    public class RewardDetails
    {
        public string Title { get; set; }
        public string PageLink { get; set; }
        public int Version { get; set; }
    }
}
