namespace BriteNo.Models
{
    /// <summary>One card deck of the theme settings; ImageOpacity2 = 1 marks the chosen one.</summary>
    public class FaceCardItem : ChangePropertyClass
    {
        int _ImageOpacity2;
        public string CardName { get; set; }
        public string CardDisplayName { get; set; }
        public string CardImage { get; set; }
        public int ImageOpacity2 { get { return _ImageOpacity2; } set { SetProperty(ref _ImageOpacity2, value); } }
    }
}
