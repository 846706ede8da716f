namespace BriteNo.Views.Menu
{
    /// <summary>Tells the chat settings the players' chat colour picked.</summary>
    public delegate void PlayerColorCommandDelegate(object objCommandParameter);
}
