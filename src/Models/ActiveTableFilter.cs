using System.Collections.Generic;

namespace BriteNo.Models
{
    /// <summary>The query of GetMyActiveTableData and ActiveTblListCount.</summary>
    public class ActiveTableFilter
    {
        public int SkinID { get; set; }
        public int UserId { get; set; }
    }
}
