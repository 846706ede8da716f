namespace BriteNo.UtilityClasses
{
    /// <summary>Which panel the table's action area shows.</summary>
    public enum GameActionPanel
    {
        HIDEPANEL,
        IAMBACKPANEL,
        SITBACKPANEL,
        INVITEFRIENDPANEL,
        ALLINBUTTONSHOW,
    }
}
