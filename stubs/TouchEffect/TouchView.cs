// Stand-in for the TouchEffect package: TouchView, a view that shrinks while pressed and reports a finished touch.
using TouchEffect.Delegates;
using TouchEffect.Enums;
using TouchEffect.EventArgs;
using Xamarin.Forms;

namespace TouchEffect
{
    public class TouchView : ContentView
    {
        public static readonly BindableProperty RegularScaleProperty =
            BindableProperty.Create(nameof(RegularScale), typeof(double), typeof(TouchView), 1.0, propertyChanged: ScaleChanged);

        public static readonly BindableProperty PressedScaleProperty =
            BindableProperty.Create(nameof(PressedScale), typeof(double), typeof(TouchView), 1.0, propertyChanged: ScaleChanged);

        bool pressed;

        /// <summary>Raised when a touch that started on the view ends on it.</summary>
        public event TouchViewCompletedHandler Completed;

        public double RegularScale
        {
            get => (double)GetValue(RegularScaleProperty);
            set => SetValue(RegularScaleProperty, value);
        }

        public double PressedScale
        {
            get => (double)GetValue(PressedScaleProperty);
            set => SetValue(PressedScaleProperty, value);
        }

        /// <summary>Called by the platform renderer for each step of a touch.</summary>
        public void HandleTouch(TouchStatus status)
        {
            var wasPressed = pressed;
            pressed = status == TouchStatus.Started && IsEnabled;
            Scale = pressed ? PressedScale : RegularScale;
            if (status == TouchStatus.Completed && wasPressed)
                RaiseCompleted();
        }

        /// <summary>A finished touch: raises Completed unless the view is disabled.</summary>
        public void RaiseCompleted()
        {
            if (IsEnabled)
                Completed?.Invoke(this, new TouchCompletedEventArgs(null));
        }

        static void ScaleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = (TouchView)bindable;
            view.Scale = view.pressed ? view.PressedScale : view.RegularScale;
        }
    }
}

namespace TouchEffect.Enums
{
    public enum TouchStatus
    {
        Started,
        Completed,
        Canceled
    }
}

namespace TouchEffect.EventArgs
{
    public class TouchCompletedEventArgs : System.EventArgs
    {
        public TouchCompletedEventArgs(object parameter) => Parameter = parameter;

        public object Parameter { get; }
    }
}

namespace TouchEffect.Delegates
{
    public delegate void TouchViewCompletedHandler(VisualElement sender, TouchCompletedEventArgs args);
}
