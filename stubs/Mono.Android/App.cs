// Stand-in for Android.App (Mono.Android): the Activity base class and its [Activity] attribute.
using System;
using Android.Content.PM;

namespace Android.App
{
    public class Activity : Android.Content.Context
    {
        public bool IsFinishing { get; private set; }

        // Raised once when the activity finishes; the phone stand-in ends the program on it.
        public event EventHandler Finished;

        protected virtual void OnCreate(Android.OS.Bundle savedInstanceState) { }

        public void Finish()
        {
            if (IsFinishing) return;
            IsFinishing = true;
            Finished?.Invoke(this, EventArgs.Empty);
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
    }
}
