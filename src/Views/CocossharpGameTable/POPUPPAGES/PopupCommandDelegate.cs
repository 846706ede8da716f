namespace BriteNo.Views.CocossharpGameTable.POPUPPAGES
{
    /// <summary>A table popup hands its command (name first, then its fields) to the table.</summary>
    public delegate void PopupCommandDelegate(params string[] command);
}
