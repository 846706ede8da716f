namespace BriteNo.Models
{
    /// <summary>One entry of the cashier's bank menu slide.</summary>
    public class ItemTile
    {
        public string Title { get; set; }
        public string Value { get; set; }
    }
}
