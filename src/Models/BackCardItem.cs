namespace BriteNo.Models
{
    /// <summary>One card back of the theme settings; ImageOpacity2 = 1 marks the chosen one.</summary>
    public class BackCardItem : ChangePropertyClass
    {
        int _ImageOpacity2;
        public string BackCardName { get; set; }
        public string BackCardDisplayName { get; set; }
        public string BackCardImage { get; set; }
        public int ImageOpacity2 { get { return _ImageOpacity2; } set { SetProperty(ref _ImageOpacity2, value); } }
    }
}
