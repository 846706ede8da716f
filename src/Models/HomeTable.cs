namespace BriteNo.Models
{
    /// <summary>The private home-game table HomeGameTable created for the player.</summary>
    public class HomeTable : Table
    {
    }
}
