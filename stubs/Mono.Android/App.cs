// Stand-in for Android.App (Mono.Android): the Activity base class and its [Activity] attribute, the app's context.
using System;
using Android.Content.PM;

namespace Android.App
{
    public class Activity : Android.Content.Context
    {
        public Activity() { Application.Context = this; }

        public bool IsFinishing { get; private set; }

        // An AppCompat activity has no platform action bar.
        public ActionBar ActionBar { get; }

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

    public class ActionBar
    {
        public Android.Graphics.Drawables.Drawable Background { get; private set; }
        public void SetBackgroundDrawable(Android.Graphics.Drawables.Drawable d) => Background = d;
    }

    public static class Application
    {
        // The app's context (here: the activity of the app last started).
        public static Android.Content.Context Context { get; internal set; }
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
