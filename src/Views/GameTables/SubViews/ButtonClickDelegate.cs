namespace BriteNo.Views.GameTables.SubViews
{
    /// <summary>A bet-bar or action button was pressed: its action type and amount.</summary>
    public delegate void ButtonClickDelegate(string actionType, double value);
}
