using System.Collections.Generic;

namespace BriteNo.Models
{
    /// <summary>The web API's game list (GetGameList), kept in ModCommon.ObjGameTypeList.</summary>
    public class GameTypeListData
    {
        public List<GameList> ObjGameListDetails { get; set; } = new List<GameList>();
    }
}
