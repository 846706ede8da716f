namespace BriteNo.Models
{
    /// <summary>An X/Y position on the table (seat, chip or pot).</summary>
    public class PlayerChipCoOrdinates
    {
        public double X { get; set; }
        public double Y { get; set; }
    }
}
