using System.Collections.Generic;

namespace BriteNo.Models
{
    /// <summary>The chips given for each day of consecutive logins (API GetDailyLoginRewardsList).</summary>
    public class DailyLoginRewards
    {
        public List<DailyLoginRewardsDay> ObjRewardsList { get; set; }
    }
}
