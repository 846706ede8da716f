using Xamarin.Forms;

namespace BriteNo.NativeControls
{
    /// <summary>
    /// A ProgressBar filled ProgressValue of MaxValue (the seats taken of a table); the Android
    /// NativeProgressbarRenderer draws the two values, Progress holds their ratio.
    /// </summary>
    public class NativeProgressbar : ProgressBar
    {
        public static readonly BindableProperty MaxValueProperty =
            BindableProperty.Create(nameof(MaxValue), typeof(int), typeof(NativeProgressbar), 0, propertyChanged: (b, o, n) => ((NativeProgressbar)b).UpdateProgress());
        public static readonly BindableProperty ProgressValueProperty =
            BindableProperty.Create(nameof(ProgressValue), typeof(int), typeof(NativeProgressbar), 0, propertyChanged: (b, o, n) => ((NativeProgressbar)b).UpdateProgress());

        public int MaxValue { get => (int)GetValue(MaxValueProperty); set => SetValue(MaxValueProperty, value); }
        public int ProgressValue { get => (int)GetValue(ProgressValueProperty); set => SetValue(ProgressValueProperty, value); }

        void UpdateProgress() => Progress = MaxValue > 0 ? (double)ProgressValue / MaxValue : 0;
    }
}
