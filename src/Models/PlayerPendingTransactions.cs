using System.Collections.Generic;

namespace BriteNo.Models
{
    /// <summary>The player's pending withdrawal requests, as the cashier's withdraw tab receives them.</summary>
    public class PlayerPendingTransactions
    {
        public List<PendingTransList> ObjPendingTransactions { get; set; } = new List<PendingTransList>();
    }
}
