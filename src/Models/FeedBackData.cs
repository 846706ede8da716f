using System.Collections.Generic;

namespace BriteNo.Models
{
    /// <summary>The reply of the web API's GetFeedBackList: the feedback the player has sent.</summary>
    public class FeedBackData
    {
        public List<FeedBack> ObjFeedBackList { get; set; }
    }
}
