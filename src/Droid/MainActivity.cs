/*
 * Starts the app on Android in a portrait activity and registers the platform services the shared
 * code asks DependencyService for. The activity stores itself in the static Instance, which
 * closing the app and showing toasts use.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using BriteNo.Models;

[assembly: Xamarin.Forms.Dependency(typeof(BriteNo.Droid.CloseApplication))]
[assembly: Xamarin.Forms.Dependency(typeof(BriteNo.Droid.ToastMessage))]
[assembly: Xamarin.Forms.Dependency(typeof(BriteNo.Droid.AppVersion))]
[assembly: Xamarin.Forms.Dependency(typeof(BriteNo.UtilityClasses.SoundHelperClass))]
namespace BriteNo.Droid
{
    /// <summary>
    /// Listing these configuration changes keeps Android from recreating the activity, and so the
    /// App, when screen size, orientation or UI mode changes.
    /// </summary>
    [Activity(Label = "BriteNo", Icon = "@mipmap/icon", Theme = "@style/MainTheme", MainLauncher = true, ScreenOrientation = ScreenOrientation.Portrait,
        ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.UiMode | ConfigChanges.ScreenLayout | ConfigChanges.SmallestScreenSize)]
    public class MainActivity : global::Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        public static MainActivity Instance;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Instance is set first so it is ready before the App is built; Forms.Init must run
            // before LoadApplication, since App's constructor creates Forms pages.
            Instance = this;
            base.OnCreate(savedInstanceState);
            global::Xamarin.Forms.Forms.Init(this, savedInstanceState);
            LoadApplication(new App());
        }
    }

    /// <summary>Closing the app finishes its activity.</summary>
    public class CloseApplication : ICloseApplication
    {
        public void closeApplication()
        {
            MainActivity.Instance.Finish();
        }
    }

    public class ToastMessage : IToastMessage
    {
        public void ShowToast(string message, bool isLong, string position)
        {
            Toast.MakeText(MainActivity.Instance, message, isLong ? ToastLength.Long : ToastLength.Short).Show();
        }
    }

    /// <summary>The version of the installed app.</summary>
    public class AppVersion : AppVersionBuild
    {
        public string GetVersionNumber()
        {
            return typeof(MainActivity).Assembly.GetName().Version.ToString();
        }
    }
}
