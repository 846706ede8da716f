namespace BriteNo.Views.GameTables.SubViews
{
    /// <summary>A pot-fraction button of the bet bar: the image button CSTButtonBetBar.</summary>
    public class CSTCustomButton : CSTButtonBetBar
    {
    }
}
