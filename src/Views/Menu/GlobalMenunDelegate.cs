namespace BriteNo.Views.Menu
{
    /// <summary>A side menu asks its page to show (true) or hide (false) it.</summary>
    public delegate void GlobalMenunDelegate(bool IsClick);
}
