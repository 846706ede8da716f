namespace BriteNo.Views.GameTables.SubViews
{
    /// <summary>The slide-up settings panel closed.</summary>
    public delegate void SlideUpMenuCloseEvent();
}
