namespace BriteNo.Views.Menu
{
    /// <summary>Tells the chat settings the dealer's chat colour picked.</summary>
    public delegate void DealerColorCommandDelegate(object objCommandParameter);
}
