namespace BriteNo.UtilityClasses
{
    public static partial class ModCommon
    {
        /// <summary>The card deck ("facecards1", …) the tables draw their face cards from.</summary>
        public static string FaceCardDeck = SettingsImplementationChanges.CARDDECK;

        /// <summary>Takes the deck chosen in the theme settings for the cards drawn from now on.</summary>
        public static void SetFaceCard()
        {
            FaceCardDeck = SettingsImplementationChanges.CARDDECK;
        }
    }
}
