namespace BriteNo.Views.GameTables.SubViews
{
    /// <summary>The main bet/raise button: a CSTButtonBetBar that also keeps the action set it was offered ("F,K,B", …).</summary>
    public class CSTCustomActButton : CSTButtonBetBar
    {
        public string ActionButtons { get; set; }
    }
}
