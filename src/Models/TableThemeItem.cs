namespace BriteNo.Models
{
    /// <summary>One table theme of the theme settings; ImageOpacity2 = 1 marks the chosen one.</summary>
    public class TableThemeItem : ChangePropertyClass
    {
        int _ImageOpacity2;
        public string TableName { get; set; }
        public string TableDisplayName { get; set; }
        public string TableImage { get; set; }
        public int ImageOpacity2 { get { return _ImageOpacity2; } set { SetProperty(ref _ImageOpacity2, value); } }
    }
}
