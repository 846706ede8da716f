namespace BriteNo.ViewModels.Common
{
    /// <summary>The answer of the last yes/no popup: true when the player chose yes.</summary>
    public static class Androidyesnoviewmodel
    {
        public static bool IsYesNoClick { get; set; }
    }
}
