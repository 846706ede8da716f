// Stand-in for Android.Content and Android.OS (Mono.Android): Context, Bundle and the manifest enums.
using System;

namespace Android.Content
{
    public class Context
    {
        // Stand-in only (Android's Context.FilesDir): the app's data folder, set by the phone stand-in.
        public static string DataDirectory { get; set; }
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges
    {
        Locale = 0x4, Keyboard = 0x10, KeyboardHidden = 0x20, Orientation = 0x80,
        ScreenLayout = 0x100, UiMode = 0x200, ScreenSize = 0x400, SmallestScreenSize = 0x800
    }

    public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1, User = 2, Sensor = 4, Locked = 14 }
}

namespace Android.OS
{
    public class Bundle { }
}
