namespace BriteNo.Models
{
    /// <summary>
    /// One row of the cash-game lobby: the table, whether it asks for a password, its buy-in range and
    /// the table server ("ip:port") that the game table connects to.
    /// </summary>
    public class ModelLobbyData : Table
    {
        public bool IsPassword { get; set; }
        public string MinMax { get; set; }
        public string TableServer { get; set; }
    }
}
