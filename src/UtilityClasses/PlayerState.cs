namespace BriteNo.UtilityClasses
{
    /// <summary>What a seat control shows: nothing, or an empty seat to sit on.</summary>
    public enum PlayerState
    {
        HIDE,
        AVIALABLETOSEAT,
    }
}
