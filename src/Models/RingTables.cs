using System.Collections.Generic;

namespace BriteNo.Models
{
    /// <summary>The cash tables GetRingGameTablesNew answers with.</summary>
    public class RingTables
    {
        public List<ModelLobbyData> RingGameTables { get; set; }
    }
}
