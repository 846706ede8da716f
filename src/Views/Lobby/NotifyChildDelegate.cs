namespace BriteNo.Views.Lobby
{
    /// <summary>A notice passed on to a child view: the table to open (lobby data) or a table command.</summary>
    public delegate void NotifyChildDelegate(dynamic e);
}
