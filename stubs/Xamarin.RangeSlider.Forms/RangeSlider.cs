// Stand-in for Xamarin.RangeSlider.Forms.RangeSlider: a two-thumb slider between MinimumValue and
// MaximumValue. Values are kept inside the range and on StepValue steps; UpperValueChanged and
// LowerValueChanged are raised when a thumb's value changes.
using System;
using Xamarin.Forms;

namespace Xamarin.RangeSlider.Forms
{
    public class RangeSlider : View
    {
        public static readonly BindableProperty MinimumValueProperty = BindableProperty.Create(nameof(MinimumValue), typeof(float), typeof(RangeSlider), 0f, propertyChanged: OnRangeChanged);
        public static readonly BindableProperty MaximumValueProperty = BindableProperty.Create(nameof(MaximumValue), typeof(float), typeof(RangeSlider), 100f, propertyChanged: OnRangeChanged);
        public static readonly BindableProperty LowerValueProperty = BindableProperty.Create(nameof(LowerValue), typeof(float), typeof(RangeSlider), 0f, coerceValue: CoerceThumb, propertyChanged: (b, o, n) => ((RangeSlider)b).LowerValueChanged?.Invoke(b, EventArgs.Empty));
        public static readonly BindableProperty UpperValueProperty = BindableProperty.Create(nameof(UpperValue), typeof(float), typeof(RangeSlider), 100f, coerceValue: CoerceThumb, propertyChanged: (b, o, n) => ((RangeSlider)b).UpperValueChanged?.Invoke(b, EventArgs.Empty));
        public static readonly BindableProperty StepValueProperty = BindableProperty.Create(nameof(StepValue), typeof(float), typeof(RangeSlider), 0f);
        public static readonly BindableProperty StepValueContinuouslyProperty = BindableProperty.Create(nameof(StepValueContinuously), typeof(bool), typeof(RangeSlider), false);
        public static readonly BindableProperty MinThumbHiddenProperty = BindableProperty.Create(nameof(MinThumbHidden), typeof(bool), typeof(RangeSlider), false);
        public static readonly BindableProperty BarHeightProperty = BindableProperty.Create(nameof(BarHeight), typeof(int), typeof(RangeSlider), 0);

        public event EventHandler LowerValueChanged;
        public event EventHandler UpperValueChanged;

        public float MinimumValue { get => (float)GetValue(MinimumValueProperty); set => SetValue(MinimumValueProperty, value); }
        public float MaximumValue { get => (float)GetValue(MaximumValueProperty); set => SetValue(MaximumValueProperty, value); }
        public float LowerValue { get => (float)GetValue(LowerValueProperty); set => SetValue(LowerValueProperty, value); }
        public float UpperValue { get => (float)GetValue(UpperValueProperty); set => SetValue(UpperValueProperty, value); }
        public float StepValue { get => (float)GetValue(StepValueProperty); set => SetValue(StepValueProperty, value); }
        public bool StepValueContinuously { get => (bool)GetValue(StepValueContinuouslyProperty); set => SetValue(StepValueContinuouslyProperty, value); }
        public bool MinThumbHidden { get => (bool)GetValue(MinThumbHiddenProperty); set => SetValue(MinThumbHiddenProperty, value); }
        public int BarHeight { get => (int)GetValue(BarHeightProperty); set => SetValue(BarHeightProperty, value); }

        static object CoerceThumb(BindableObject bindable, object value)
        {
            var slider = (RangeSlider)bindable;
            float v = (float)value, min = slider.MinimumValue, max = slider.MaximumValue;
            if (slider.StepValue > 0 && v > min && v < max)
                v = min + (float)Math.Round((v - min) / slider.StepValue) * slider.StepValue;
            return Math.Max(min, Math.Min(max, v));
        }

        static void OnRangeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var slider = (RangeSlider)bindable;
            slider.CoerceValue(LowerValueProperty);
            slider.CoerceValue(UpperValueProperty);
        }
    }
}
