using Xamarin.Forms;

namespace BriteNo.NativeControls
{
    /// <summary>A Frame whose flags tell the Android renderer (NativeClubListFrame) which background to give it.</summary>
    public class ClubListFrame : Frame
    {
        public bool BgPlain { get; set; }
        public bool BgTournyPlain { get; set; }
        public bool BgIncoming { get; set; }
        public bool BgOutgoing { get; set; }
    }
}
