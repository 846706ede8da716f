// Stand-in for the renderer bases of Xamarin.Forms.Platform.Android: a renderer is a native view group made
// for one element; it hears the element's changes (OnElementChanged, OnElementPropertyChanged, OnLayout) and
// holds the native control the app's renderers set up. Screen makes them for the elements shown.
using System;
using System.ComponentModel;
using Android.Content;
using Android.Support.Design.Widget;
using Android.Support.V4.View;
using Android.Views;
using Xamarin.Forms.Internals;
using AView = Android.Views.View;

namespace Xamarin.Forms.Platform.Android
{
    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement) { OldElement = oldElement; NewElement = newElement; }
        public TElement OldElement { get; }
        public TElement NewElement { get; }
    }

    public class VisualElementChangedEventArgs : ElementChangedEventArgs<VisualElement>
    {
        public VisualElementChangedEventArgs(VisualElement oldElement, VisualElement newElement) : base(oldElement, newElement) { }
    }

    public interface IVisualElementRenderer : IRegisterable
    {
        VisualElement Element { get; }
        AView View { get; }
        void SetElement(VisualElement element);
    }

    // Xamarin.Forms' Platform: the renderer made for an element shown, null when none is registered for it.
    public static class Platform
    {
        public static IVisualElementRenderer GetRenderer(VisualElement element) => Screen.RendererOf(element) as IVisualElementRenderer;
    }

    // A renderer is its element's effect control provider: the element's effects attach to its native views.
    public abstract class VisualElementRenderer<TElement> : ViewGroup, IVisualElementRenderer, IEffectControlProvider where TElement : VisualElement
    {
        [Obsolete("Use the constructor that takes a Context")]
        protected VisualElementRenderer() : this(Forms.Context) { }

        protected VisualElementRenderer(Context context) : base(context) { }

        public TElement Element { get; private set; }
        public ViewGroup ViewGroup => this;
        protected bool AutoPackage { get; set; } = true;

        VisualElement IVisualElementRenderer.Element => Element;
        AView IVisualElementRenderer.View => this;
        void IVisualElementRenderer.SetElement(VisualElement element) => SetElement((TElement)element);

        public void SetElement(TElement element)
        {
            var old = Element;
            if (old != null) old.PropertyChanged -= OnElementPropertyChanged;
            Element = element;
            element.PropertyChanged += OnElementPropertyChanged;
            // Layout is driven by the element's SizeChanged at a fixed scale of 3 (a width of 100
            // gives 300 pixels), whereas Xamarin.Forms lays out the native view through Android's
            // own layout pass.
            element.SizeChanged += (s, e) => { if (Element == s) OnLayout(true, 0, 0, (int)(element.Width * 3), (int)(element.Height * 3)); };
            OnElementChanged(new ElementChangedEventArgs<TElement>(old, element));
            EffectUtilities.RegisterEffectControlProvider(this, old, element);
            // Called directly once the first element is set, whereas on Android the system calls
            // it when the view is attached to a window.
            if (old == null) OnAttachedToWindow();
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e) { }

        void IEffectControlProvider.RegisterEffect(Effect effect)
        {
            if (effect is PlatformEffect platformEffect) OnRegisterEffect(platformEffect);
        }

        protected virtual void OnRegisterEffect(PlatformEffect effect) => effect.SetContainer(this);
        protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e) { }
    }

    public abstract class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView> where TView : View where TNativeView : AView
    {
        protected ViewRenderer(Context context) : base(context) { }

        public TNativeView Control { get; private set; }

        protected virtual TNativeView CreateNativeControl() => null;

        protected void SetNativeControl(TNativeView control)
        {
            Control = control;
            AddView(control);
        }

        protected override void OnElementChanged(ElementChangedEventArgs<TView> e)
        {
            // The control is made here for the first element, whereas in Xamarin.Forms each
            // concrete renderer creates its control and calls SetNativeControl itself.
            if (Control == null && e.NewElement != null && CreateNativeControl() is TNativeView control) SetNativeControl(control);
        }

        protected override void OnRegisterEffect(PlatformEffect effect)
        {
            base.OnRegisterEffect(effect);
            effect.SetControl(Control);
        }
    }

    public class EntryRenderer : ViewRenderer<Entry, global::Android.Widget.EditText>
    {
        public EntryRenderer(Context context) : base(context) { }
        protected override global::Android.Widget.EditText CreateNativeControl() => new global::Android.Widget.EditText(Context);
    }

    public class EditorRenderer : ViewRenderer<Editor, global::Android.Widget.EditText>
    {
        public EditorRenderer(Context context) : base(context) { }
        protected override global::Android.Widget.EditText CreateNativeControl() => new global::Android.Widget.EditText(Context);
    }

    public class PickerRenderer : ViewRenderer<Picker, global::Android.Widget.EditText>
    {
        public PickerRenderer(Context context) : base(context) { }
        protected override global::Android.Widget.EditText CreateNativeControl() => new global::Android.Widget.EditText(Context);
    }

    public class LabelRenderer : ViewRenderer<Label, global::Android.Widget.TextView>
    {
        public LabelRenderer(Context context) : base(context) { }
        protected override global::Android.Widget.TextView CreateNativeControl() => new global::Android.Widget.TextView(Context);
    }

    public class ButtonRenderer : ViewRenderer<Button, global::Android.Widget.Button>
    {
        public ButtonRenderer(Context context) : base(context) { }
        protected override global::Android.Widget.Button CreateNativeControl() => new global::Android.Widget.Button(Context);
    }

    public class ImageRenderer : ViewRenderer<Image, global::Android.Widget.ImageView>
    {
        public ImageRenderer(Context context) : base(context) { }
        protected override global::Android.Widget.ImageView CreateNativeControl() => new global::Android.Widget.ImageView(Context);
    }

    public class WebViewRenderer : ViewRenderer<WebView, global::Android.Webkit.WebView>
    {
        public WebViewRenderer(Context context) : base(context) { }
        protected override global::Android.Webkit.WebView CreateNativeControl() => new global::Android.Webkit.WebView(Context);
    }

    public class ListViewRenderer : ViewRenderer<ListView, global::Android.Widget.ListView>
    {
        public ListViewRenderer(Context context) : base(context) { }
        protected override global::Android.Widget.ListView CreateNativeControl() => new global::Android.Widget.ListView(Context);
    }

    public class ProgressBarRenderer : ViewRenderer<ProgressBar, global::Android.Widget.ProgressBar>
    {
        public ProgressBarRenderer(Context context) : base(context) { }
        protected override global::Android.Widget.ProgressBar CreateNativeControl() => new global::Android.Widget.ProgressBar(Context);
    }

    public class FrameRenderer : VisualElementRenderer<Frame>
    {
        public FrameRenderer(Context context) : base(context) { }
    }

    public class ScrollViewRenderer : VisualElementRenderer<ScrollView>
    {
        public ScrollViewRenderer(Context context) : base(context) { }

        protected override void OnElementChanged(ElementChangedEventArgs<ScrollView> e) => OnElementChanged(new VisualElementChangedEventArgs(e.OldElement, e.NewElement));
        protected virtual void OnElementChanged(VisualElementChangedEventArgs e) { }
    }

    // A cell's renderer gives the native view of a list row.
    public class CellRenderer : IRegisterable
    {
        public AView GetCell(Cell item, AView convertView, ViewGroup parent, Context context) => GetCellCore(item, convertView, parent, context);
        /// <summary>
        /// A blank view, or the recycled one, in this stub, whereas Xamarin.Forms builds the row's
        /// native content from the cell.
        /// </summary>
        protected virtual AView GetCellCore(Cell item, AView convertView, ViewGroup parent, Context context) => convertView ?? new AView(context);
    }

    public class ViewCellRenderer : CellRenderer { }

    public abstract class PlatformEffect : PlatformEffect<ViewGroup, AView> { }

    public static class ColorExtensions
    {
        public static global::Android.Graphics.Color ToAndroid(this Color self) =>
            new global::Android.Graphics.Color((int)(self.A * 255) << 24 | (int)(self.R * 255) << 16 | (int)(self.G * 255) << 8 | (int)(self.B * 255));
    }
}

namespace Xamarin.Forms.Platform.Android.AppCompat
{
    public class NavigationPageRenderer : VisualElementRenderer<NavigationPage>
    {
        public NavigationPageRenderer(Context context) : base(context) { }
    }

    // Tabs on top: a pager for the pages and a tab strip with one tab a page.
    public class TabbedPageRenderer : VisualElementRenderer<TabbedPage>
    {
        public TabbedPageRenderer(Context context) : base(context) { }

        protected override void OnElementChanged(ElementChangedEventArgs<TabbedPage> e)
        {
            if (e.NewElement == null || ChildCount > 0) return;
            var tabs = new TabLayout(Context);
            // The pager gets no adapter in this stub, so it shows no pages, whereas Xamarin.Forms
            // fills it with the tabbed pages.
            AddView(new ViewPager(Context));
            AddView(tabs);
            foreach (var page in e.NewElement.Children)
            {
                var tab = tabs.NewTab();
                tab.Text = page.Title;
                tabs.AddTab(tab);
                SetTabIcon(tab, page.IconImageSource as FileImageSource);
            }
        }

        // The icon's picture is not loaded: nothing is drawn.
        protected virtual void SetTabIcon(TabLayout.Tab tab, FileImageSource icon) { }
    }
}

namespace Xamarin.Forms
{
    // [assembly: ExportRenderer(typeof(View), typeof(Renderer))]: the renderer of a view type, read by Forms.Init.
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target) { }
    }
}
