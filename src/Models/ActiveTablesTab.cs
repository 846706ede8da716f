using System.Collections.Generic;

namespace BriteNo.Models
{
    /// <summary>The player's cash tables (seated or watching) and running tournaments, from GetMyActiveTableData.</summary>
    public class ActiveTablesTab
    {
        public List<Table> TableListAll { get; set; }
        public List<MTTListDetails> MTTList { get; set; }
    }
}
