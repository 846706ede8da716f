using System.Collections.Generic;

namespace BriteNo.Models
{
    /// <summary>One hand for the hand replayer: its table and the table's commands of that hand, in the order they were played.</summary>
    public class HandVisualizerDataList : UGGameLog_HandHistoryList
    {
        public int tableid { get; set; }
        public string GameID { get; set; }
        public string TableName { get; set; }
        public int Maxplayers { get; set; }
        public bool IsAnonymous { get; set; }
        public List<string> HandCommands { get; set; } = new List<string>();
    }
}
