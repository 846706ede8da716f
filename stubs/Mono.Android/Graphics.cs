// Stand-in for Android.Graphics and Android.Graphics.Drawables (Mono.Android): colours, typefaces, drawables
// named by their resource, bitmaps and a canvas that draw nothing.
using System;

namespace Android.Graphics
{
    public struct Color
    {
        readonly int _argb;
        public Color(int argb) { _argb = argb; }

        public static Color Transparent => new Color(0);
        public static Color Rgb(int red, int green, int blue) => new Color(unchecked((int)0xFF000000) | red << 16 | green << 8 | blue);
        // "#RRGGBB" or "#AARRGGBB".
        public static Color ParseColor(string colorString)
        {
            // Only hex text is taken here, with or without the leading '#'; Android's parseColor
            // also accepts colour names such as "red".
            string hex = colorString.TrimStart('#');
            return new Color(unchecked((int)(Convert.ToUInt32(hex, 16) | (hex.Length == 6 ? 0xFF000000 : 0))));
        }

        public override string ToString() => "#" + _argb.ToString("X8");
    }

    public class Typeface
    {
        readonly string _name;
        Typeface(string name) { _name = name; }

        public static Typeface Monospace { get; } = new Typeface("monospace");
        public static Typeface CreateFromAsset(Android.Content.Res.AssetManager mgr, string path) => new Typeface(path);

        public override string ToString() => _name;
    }

    // Nothing is drawn on this phone: a bitmap keeps only its size, or the resource it was decoded from, and
    // compressed it writes a note saying so.
    public class Bitmap : Java.Lang.Object
    {
        public enum Config { Argb8888 }
        public enum CompressFormat { Png, Jpeg }

        readonly string _name;
        public Bitmap(string resourceName = null) { _name = resourceName; }

        public int Width { get; private set; }
        public int Height { get; private set; }

        public static Bitmap CreateBitmap(int width, int height, Config config) => new Bitmap { Width = width, Height = height };

        /// <summary>
        /// Compress writes a line of plain text instead of encoded PNG or JPEG data, and it ignores
        /// quality; Android writes the bitmap's pixels in the chosen format.
        /// </summary>
        public bool Compress(CompressFormat format, int quality, System.IO.Stream stream)
        {
            byte[] note = System.Text.Encoding.UTF8.GetBytes("Android stand-in: a " + Width + "x" + Height + " " + format + " picture; nothing is drawn on this phone, so it holds no pixels.\n");
            stream.Write(note, 0, note.Length);
            return true;
        }

        public override string ToString() => _name ?? base.ToString();
    }

    public static class BitmapFactory
    {
        public static Bitmap DecodeResource(Android.Content.Res.Resources res, int id) => new Bitmap(res.GetResourceEntryName(id));
    }

    public class Path : Java.Lang.Object
    {
        public enum Direction { Cw, Ccw }
        public void AddCircle(float x, float y, float radius, Direction dir) { }
    }

    public class Paint : Java.Lang.Object
    {
        public enum Style { Fill, Stroke }
        public bool AntiAlias { get; set; }
        public float StrokeWidth { get; set; }
        public Color Color { get; set; }
        Style _style;
        public void SetStyle(Style style) => _style = style;
    }

    public class Canvas
    {
        public Canvas() { }
        public Canvas(Bitmap bitmap) { }

        public int Save() => 1;
        public bool ClipPath(Path path) => true;
        public void Restore() { }
        /// <summary>
        /// These draw calls do nothing here, unlike Android, where they paint onto the canvas's
        /// bitmap.
        /// </summary>
        public void DrawPath(Path path, Paint paint) { }
        public void DrawCircle(float cx, float cy, float radius, Paint paint) { }
        public void DrawBitmap(Bitmap bitmap, float left, float top, Paint paint) { }
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object
    {
        readonly string _name;
        public Drawable(string resourceName) { _name = resourceName; }

        public void SetBounds(int left, int top, int right, int bottom) { }
        public override string ToString() => _name;
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color) : base(color.ToString()) { }
    }
}
