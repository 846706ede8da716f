using System.Collections.Generic;

namespace BriteNo.Models
{
    /// <summary>The skin (and player) a banner, reward or notification query is for.</summary>
    public class CommonFilter
    {
        public int SkinId { get; set; }
        public int UserId { get; set; }
    }
}
