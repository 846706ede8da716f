using System;

namespace BriteNo.UtilityClasses
{
    /// <summary>
    /// One parsed server command of a table: the seat it is for (0 = the whole table), its name
    /// and all its tab-separated fields.
    /// </summary>
    public class CmdEventArgs : EventArgs
    {
        public int playerSeatNo;
        public string command;
        public string[] objCommandDetails;

        public CmdEventArgs(int playerSeatNo, string command, string[] objCommandDetails)
        {
            this.playerSeatNo = playerSeatNo;
            this.command = command;
            this.objCommandDetails = objCommandDetails;
        }
    }
}
