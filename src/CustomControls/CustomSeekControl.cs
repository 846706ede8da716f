using Xamarin.Forms;

namespace BriteNo.CustomControls
{
    /// <summary>A circular slider between Minimum and Maximum; the Android renderer (SeekControlRenderer) shows it as a SeekArc and sets Slidervalue as it moves.</summary>
    public class CustomSeekControl : View
    {
        public int Minimum { get; set; }
        public int Maximum { get; set; }
        public int Slidervalue { get; set; }
    }
}
