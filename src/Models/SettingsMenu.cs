namespace BriteNo.Models
{
    /// <summary>One entry of the settings popup: SMenuName picks the popup it opens.</summary>
    public class SettingsMenu
    {
        public string SMenuName { get; set; }
        public string SettingMenuName { get; set; }
        public string ImageUrl { get; set; }
    }
}
