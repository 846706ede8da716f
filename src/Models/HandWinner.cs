namespace BriteNo.Models
{
    /// <summary>A seat that won (a share of) a pot.</summary>
    public class HandWinner
    {
        public int winningSeatNo { get; set; }
    }
}
