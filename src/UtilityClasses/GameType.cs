namespace BriteNo.UtilityClasses
{
    /// <summary>The game of a table, by the lobby's GameID.</summary>
    public enum GameType
    {
        Holdem = 1,
        Omaha = 2,
        Omaha5Card = 3,
        TourneyHoldem = 4,
        TourneyOmaha = 5,
        Omaha6Card = 6,
        Holdem13 = 13,
        Omaha14 = 14,
        Omaha7Card = 18,
    }
}
