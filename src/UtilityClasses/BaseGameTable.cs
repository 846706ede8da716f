using System;

namespace BriteNo.UtilityClasses
{
    public delegate void UpdatePlayerControlDelegate(CmdEventArgs e);

    /// <summary>
    /// Per-table command dispatcher: the table's parts post a command for a seat, and the
    /// controls that subscribed to UpdatePlayerControl act on it.
    /// </summary>
    public class BaseGameTable
    {
        public int TableID;
        public string TableName;

        public event UpdatePlayerControlDelegate UpdatePlayerControl;

        public BaseGameTable(int tableId, string tableName)
        {
            TableID = tableId;
            TableName = tableName;
        }

        public void NotifyPlayerControl(int pos, string strCommand, string[] strCommandArray)
        {
            try
            {
                UpdatePlayerControl?.Invoke(new CmdEventArgs(pos, strCommand, strCommandArray));
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error BaseGameTable-NotifyPlayerControl " + ex.Message);
            }
        }
    }
}
