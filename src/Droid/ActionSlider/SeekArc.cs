using System;
using Android.Content;

namespace BriteNo.Droid.ActionSlider
{
    /// <summary>A circular seek bar between _min and _max; ProgressChanged reports where the thumb is moved to.</summary>
    public class SeekArc : Android.Views.View
    {
        public int _max = 100;
        public int _min;

        public event EventHandler<SeekArcProgressChangedEventArgs> ProgressChanged;

        public SeekArc(Context context) : base(context)
        {
        }
    }

    public class SeekArcProgressChangedEventArgs : EventArgs
    {
        public int Progress { get; set; }
    }
}
