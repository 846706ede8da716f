/*
 * Lets XAML give a view's size, vertical shift and margin, and a grid row's height, in pixels of
 * the 1080×1920 design canvas. Each attached property's change callback converts the value with
 * App's scale and density and writes it into the element's own WidthRequest, HeightRequest,
 * TranslationY, Margin or Height. The conversion reads App's display values, which the App
 * constructor sets before InitializeComponent, so pages built earlier would get zero sizes.
 */
using Xamarin.Forms;

namespace BriteNo
{
    /// <summary>
    /// Sizes given in pixels of the 1080×1920 design canvas (localApp:BiDi.Width="390"), set on a view
    /// in dp for this phone's screen.
    /// </summary>
    public static class BiDi
    {
        /// <summary>
        /// Example: on a phone 1440 px wide with density 3.5, Width=390 gives 390 × (1440/1080) /
        /// 3.5 ≈ 148.6 dp. The boxed double is unboxed before the float cast, since unboxing it
        /// straight to float would throw. Setting the default -1 on an unset view raises no
        /// callback.
        /// </summary>
        public static readonly BindableProperty WidthProperty = BindableProperty.CreateAttached("Width", typeof(double), typeof(BiDi), -1d,
            propertyChanged: (bindable, oldValue, newValue) => ((VisualElement)bindable).WidthRequest = App.ConvertWidthPixelsToDp((float)(double)newValue));

        public static readonly BindableProperty HeightProperty = BindableProperty.CreateAttached("Height", typeof(double), typeof(BiDi), -1d,
            propertyChanged: (bindable, oldValue, newValue) => ((VisualElement)bindable).HeightRequest = App.ConvertHeightPixelsToDp((float)(double)newValue));

        public static readonly BindableProperty TranslationYProperty = BindableProperty.CreateAttached("TranslationY", typeof(double), typeof(BiDi), 0d,
            propertyChanged: (bindable, oldValue, newValue) => ((VisualElement)bindable).TranslationY = App.ConvertHeightPixelsToDp((float)(double)newValue));

        /// <summary>
        /// Left and right are scaled by the width ratio, top and bottom by the height ratio, so a
        /// margin keeps its place on a screen of other proportions.
        /// </summary>
        public static readonly BindableProperty MarginProperty = BindableProperty.CreateAttached("Margin", typeof(Thickness), typeof(BiDi), default(Thickness),
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                Thickness margin = (Thickness)newValue;
                ((View)bindable).Margin = new Thickness(App.ConvertWidthPixelsToDp((float)margin.Left), App.ConvertHeightPixelsToDp((float)margin.Top),
                    App.ConvertWidthPixelsToDp((float)margin.Right), App.ConvertHeightPixelsToDp((float)margin.Bottom));
            });

        /// <summary>
        /// Only an absolute length is converted; Auto and star rows pass through unchanged, and
        /// setting Auto on a fresh row raises no callback, since Auto is the default.
        /// </summary>
        public static readonly BindableProperty RowHeightProperty = BindableProperty.CreateAttached("RowHeight", typeof(GridLength), typeof(BiDi), GridLength.Auto,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                GridLength height = (GridLength)newValue;
                ((RowDefinition)bindable).Height = height.IsAbsolute ? new GridLength(App.ConvertHeightPixelsToDp((float)height.Value)) : height;
            });

        /// <summary>
        /// XAML sets the attached values through these Get/Set pairs, named after each property.
        /// </summary>
        public static double GetWidth(BindableObject view) => (double)view.GetValue(WidthProperty);
        public static void SetWidth(BindableObject view, double value) => view.SetValue(WidthProperty, value);
        public static double GetHeight(BindableObject view) => (double)view.GetValue(HeightProperty);
        public static void SetHeight(BindableObject view, double value) => view.SetValue(HeightProperty, value);
        public static double GetTranslationY(BindableObject view) => (double)view.GetValue(TranslationYProperty);
        public static void SetTranslationY(BindableObject view, double value) => view.SetValue(TranslationYProperty, value);
        public static Thickness GetMargin(BindableObject view) => (Thickness)view.GetValue(MarginProperty);
        public static void SetMargin(BindableObject view, Thickness value) => view.SetValue(MarginProperty, value);
        public static GridLength GetRowHeight(BindableObject view) => (GridLength)view.GetValue(RowHeightProperty);
        public static void SetRowHeight(BindableObject view, GridLength value) => view.SetValue(RowHeightProperty, value);
    }
}
