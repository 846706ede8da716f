namespace BriteNo.Models
{
    /// <summary>The table and the player a table-side call is about (hand history, real-time result).</summary>
    public class TableHandFilter
    {
        public string TableId { get; set; }
        public int UserId { get; set; }
    }
}
