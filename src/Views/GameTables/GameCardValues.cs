namespace BriteNo.Views.GameTables
{
    /// <summary>What CSTImageFrame.SetCardValue takes besides a card number: clear the card, or frame it as highlighted.</summary>
    public static class GameCardValues
    {
        public const string CLEARIMAGE = "CLEARIMAGE";
        public const string HIGHLIGHTIMAGE = "HIGHLIGHTIMAGE";
    }
}
