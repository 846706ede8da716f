namespace BriteNo.Models
{
    /// <summary>Card image names of the table: no card, and the strip's highlight frame.</summary>
    public static class GameTableCard
    {
        public static string BLANKIMAGE = "blankcard.png";
        public static string HIGHTLIGHT = "cardhighlight.png";
    }
}
