// Stand-in for Android.Content, Android.Content.Res and Android.OS (Mono.Android): Context with its package and resources,
// Bundle, Build and the manifest enums.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Android.Content
{
    public class Context
    {
        // Stand-in only (Android's Context.FilesDir): the app's data folder, set by the phone stand-in.
        public static string DataDirectory { get; set; }

        public Android.Content.Res.Resources Resources { get; } = new Android.Content.Res.Resources();
        public Android.Content.Res.AssetManager Assets { get; } = new Android.Content.Res.AssetManager();

        // The app's package: here the assembly of its activity, which holds its Resource class.
        public string PackageName => GetType().Assembly.GetName().Name;
    }
}

namespace Android.Content.Res
{
    public class AssetManager { }

    // The app's resources: ids from the app's generated Resource class (Resource.Drawable.x, ...).
    public class Resources
    {
        static Dictionary<int, string> _names;

        public class NotFoundException : Exception
        {
            public NotFoundException(string message) : base(message) { }
        }

        // The id of a resource by its type ("raw", "drawable", …) and name in the package's Resource class; 0 when there is none.
        public int GetIdentifier(string name, string defType, string defPackage) =>
            AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic && a.GetName().Name == defPackage)
                .Select(a => a.GetType(defPackage + ".Resource+" + char.ToUpperInvariant(defType[0]) + defType.Substring(1))).Where(t => t != null)
                .Select(t => t.GetField(name, BindingFlags.Public | BindingFlags.Static)).Where(f => f != null && f.IsLiteral)
                .Select(f => (int)f.GetRawConstantValue()).FirstOrDefault();

        public Android.Graphics.Drawables.Drawable GetDrawable(int id) => new Android.Graphics.Drawables.Drawable(GetResourceEntryName(id));

        public string GetResourceEntryName(int resid)
        {
            if (_names == null || !_names.ContainsKey(resid))
                _names = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic)
                    .Select(a => a.GetType(a.GetName().Name + ".Resource")).Where(t => t != null)
                    .SelectMany(t => t.GetNestedTypes()).SelectMany(t => t.GetFields(BindingFlags.Public | BindingFlags.Static))
                    .Where(f => f.IsLiteral && f.FieldType == typeof(int)).GroupBy(f => (int)f.GetRawConstantValue())
                    .ToDictionary(g => g.Key, g => g.First().Name);
            return _names.TryGetValue(resid, out var name) ? name : throw new NotFoundException("Resource ID #0x" + resid.ToString("x"));
        }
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

    public enum BuildVersionCodes { Q = 29 }

    // The phone runs Android 10.
    public static class Build
    {
        public static class VERSION
        {
            public static BuildVersionCodes SdkInt => BuildVersionCodes.Q;
        }
    }
}
