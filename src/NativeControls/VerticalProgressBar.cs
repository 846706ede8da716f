using Xamarin.Forms;

namespace BriteNo.NativeControls
{
    /// <summary>A ProgressBar the Android renderer (VerticalProgressBarRenderer) draws upright, filled ProgressValue of MaxValue.</summary>
    public class VerticalProgressBar : ProgressBar
    {
        public int MaxValue { get; set; }
        public int ProgressValue { get; set; }
    }
}
