namespace BriteNo.Views.Menu
{
    /// <summary>Tells the chat settings the winning text colour picked.</summary>
    public delegate void WinningTextColorCommandDelegate(object objCommandParameter);
}
