// Stand-in for the MR.Gestures package: a Xamarin.Forms RelativeLayout that reports a two-finger rotation.
using System;

namespace MR.Gestures
{
    public class RotateEventArgs : EventArgs
    {
        public double Angle { get; }
        public RotateEventArgs(double angle) { Angle = angle; }
    }

    public class RelativeLayout : Xamarin.Forms.RelativeLayout
    {
        public event EventHandler<RotateEventArgs> Rotated;

        /// <summary>Raised by the platform when a rotation gesture ends.</summary>
        public void OnRotated(double angle) => Rotated?.Invoke(this, new RotateEventArgs(angle));
    }
}
