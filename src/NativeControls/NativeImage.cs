using Xamarin.Forms;

namespace BriteNo.NativeControls
{
    /// <summary>An Image that the Android NativeImageRenderer turns round while it is the current day of the daily login rewards.</summary>
    public class NativeImage : Image
    {
        public bool IsCurrentDay { get; set; }
    }
}
