namespace BriteNo.Views.Menu
{
    /// <summary>Tells the chat settings the chat font size picked ("Small", "Medium", "Large").</summary>
    public delegate void FontSizeCommandDelegate(object objCommandParameter);
}
