// Stand-in for Android.Widget.Toast (Mono.Android): a shown toast is queued for the phone stand-in to print.
using System.Collections.Concurrent;

namespace Android.Widget
{
    public enum ToastLength { Short = 0, Long = 1 }

    public class Toast
    {
        // Texts of toasts shown and not yet printed by the phone.
        public static ConcurrentQueue<string> Shown { get; } = new ConcurrentQueue<string>();

        readonly string _text;
        Toast(string text) { _text = text; }

        public static Toast MakeText(Android.Content.Context context, string text, ToastLength duration) => new Toast(text);

        public void Show() => Shown.Enqueue(_text);
    }
}
