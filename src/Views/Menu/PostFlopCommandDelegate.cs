namespace BriteNo.Views.Menu
{
    /// <summary>A choice of a bet-button slide ("Disable", "Min", "1/2 Pot", …).</summary>
    public delegate void PostFlopCommandDelegate(object ObjParameter);
}
