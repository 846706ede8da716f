// Stand-in for Xamarin.Forms.Platform.Android.FormsAppCompatActivity: the activity that hosts a Forms app.
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : global::Android.App.Activity
    {
        internal static FormsAppCompatActivity Current;

        protected override void OnCreate(global::Android.OS.Bundle savedInstanceState)
        {
            Current = this;
            base.OnCreate(savedInstanceState);
        }

        // Makes the app's MainPage the screen; the app's OnStart follows once OnCreate has returned.
        protected void LoadApplication(Application application)
        {
            Current = this;
            Application.SetCurrentApplication(application);
            Screen.Application = application;
            UiLoop.Main.Post(application.SendStart);
        }
    }
}
