namespace BriteNo.Models
{
    /// <summary>Details of the table an action bar belongs to.</summary>
    public class GameTableDetail
    {
    }
}
