// Stand-in for Android.Widget (Mono.Android): toasts, and the widgets the renderers set up, holding what is
// set on them (text, typeface, input type, gravity, key listener, progress); nothing is drawn.
using System;
using System.Collections.Concurrent;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Views;

namespace Android.Widget
{
    /// <summary>
    /// MakeText ignores the context and the duration, so ToastLength changes nothing here; on
    /// Android the duration sets how long the toast stays on screen.
    /// </summary>
    public enum ToastLength { Short = 0, Long = 1 }

    public class Toast
    {
        // Texts of toasts shown and not yet printed by the phone.
        public static ConcurrentQueue<string> Shown { get; } = new ConcurrentQueue<string>();

        readonly string _text;
        Toast(string text) { _text = text; }

        public static Toast MakeText(Android.Content.Context context, string text, ToastLength duration) => new Toast(text);

        /// <summary>
        /// Show only queues the text; unlike Android, no toast appears and none times out.
        /// </summary>
        public void Show() => Shown.Enqueue(_text);
    }

    public class TextView : View
    {
        Drawable[] _compoundDrawables;

        public TextView(Context context) : base(context) { }

        public string Text { get; set; } = "";
        public Android.Graphics.Typeface Typeface { get; set; }
        public InputTypes InputType { get; set; }
        public GravityFlags Gravity { get; set; }
        public float TextSize { get; set; }
        public Android.Text.Method.IKeyListener KeyListener { get; set; }

        /// <summary>
        /// The four drawables are only stored and nothing reads them; Android also sets each
        /// drawable's bounds to its intrinsic size and draws it beside the text.
        /// </summary>
        public void SetCompoundDrawablesRelativeWithIntrinsicBounds(Drawable start, Drawable top, Drawable end, Drawable bottom) =>
            _compoundDrawables = new[] { start, top, end, bottom };
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { }
        public int SelectionStart { get; private set; }
        /// <summary>
        /// Any index is accepted and kept, even one past the end of Text; Android's EditText throws
        /// IndexOutOfBoundsException for a position outside the text.
        /// </summary>
        public void SetSelection(int index) => SelectionStart = index;
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
    }

    public class HorizontalScrollView : ViewGroup
    {
        public HorizontalScrollView(Context context) : base(context) { }
    }

    public class ListView : ViewGroup
    {
        public ListView(Context context) : base(context) { }
    }

    public class ProgressBar : View
    {
        int _max = 100, _progress;

        public ProgressBar(Context context) : base(context) { }

        public Drawable ProgressDrawable { get; set; }

        // Progress stays within 0..Max, as on Android.
        public int Max
        {
            get => _max;
            set { _max = Math.Max(0, value); Progress = _progress; }
        }

        public int Progress
        {
            get => _progress;
            set => _progress = Math.Max(0, Math.Min(_max, value));
        }
    }
}
