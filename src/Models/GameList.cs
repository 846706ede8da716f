namespace BriteNo.Models
{
    /// <summary>One game type of the game list (menu and hand replayer filter): its name and id.</summary>
    public class GameList
    {
        public string DisplayString { get; set; }
        public int GameId { get; set; }
    }
}
