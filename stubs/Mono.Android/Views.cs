// Stand-in for Android.Views (Mono.Android): views and view groups that hold what the app sets on them
// (background, padding, scale, visibility, layout parameters); nothing is drawn.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics.Drawables;

namespace Android.Views
{
    public interface IViewParent
    {
        IViewParent Parent { get; }
    }

    public class View : Java.Lang.Object
    {
        public View(Context context) { Context = context; }

        public Context Context { get; }
        public Android.Content.Res.Resources Resources => Context?.Resources;
        public IViewParent Parent { get; internal set; }
        public int Id { get; set; }
        public Drawable Background { get; set; }
        public int PaddingLeft { get; private set; }
        public int PaddingTop { get; private set; }
        public int PaddingRight { get; private set; }
        public int PaddingBottom { get; private set; }
        public float ScaleY { get; set; } = 1;
        public ViewStates Visibility { get; set; }
        public TextAlignment TextAlignment { get; set; }
        public LayerType LayerType { get; private set; }
        public ViewGroup.LayoutParams LayoutParameters { get; set; }
        public bool HorizontalScrollBarEnabled { get; set; } = true;
        public bool VerticalScrollBarEnabled { get; set; } = true;
        public bool IsFocused { get; }
        // Nothing is laid out natively: the sizes stay 0.
        public int Width { get; }
        public int Height { get; }
        public int MeasuredHeight { get; }

        public void SetPadding(int left, int top, int right, int bottom)
        {
            PaddingLeft = left; PaddingTop = top; PaddingRight = right; PaddingBottom = bottom;
        }

        public void SetBackgroundResource(int resid) => Background = Resources.GetDrawable(resid);
        public void SetBackgroundColor(Android.Graphics.Color color) => Background = new ColorDrawable(color);
        public void SetBackgroundDrawable(Drawable background) => Background = background;
        public void SetLayerType(LayerType layerType, Android.Graphics.Paint paint) => LayerType = layerType;
        public bool DrawingCacheEnabled { get; set; }
        /// <summary>
        /// A new bitmap of size 0 comes back on every call, whatever DrawingCacheEnabled holds;
        /// Android returns the view's cached rendering, which can be null.
        /// </summary>
        public Android.Graphics.Bitmap GetDrawingCache(bool autoScale) => new Android.Graphics.Bitmap();
        public void Draw(Android.Graphics.Canvas canvas) { }
        /// <summary>
        /// Only this view's own Id is checked, and ViewGroup does not override this, so a group
        /// never finds its children; Android searches the whole subtree.
        /// </summary>
        public T FindViewById<T>(int id) where T : View => Id == id ? this as T : null;

        public virtual bool OnTouchEvent(MotionEvent e) => false;
        protected virtual void OnAttachedToWindow() { }
        protected virtual void OnLayout(bool changed, int left, int top, int right, int bottom) { }
    }

    public class ViewGroup : View, IViewParent
    {
        readonly List<View> _children = new List<View>();

        public ViewGroup(Context context) : base(context) { }

        public int ChildCount => _children.Count;
        public View GetChildAt(int index) => index >= 0 && index < _children.Count ? _children[index] : null;

        /// <summary>
        /// A child that already has a parent is added again with no check; Android throws
        /// IllegalStateException in that case.
        /// </summary>
        public void AddView(View child)
        {
            _children.Add(child);
            child.Parent = this;
        }

        protected virtual bool DrawChild(Android.Graphics.Canvas canvas, View child, long drawingTime) => false;

        public class LayoutParams
        {
            public const int MatchParent = -1;
            public LayoutParams(int width, int height) { Width = width; Height = height; }
            public int Width { get; set; }
            public int Height { get; set; }
        }
    }

    public enum MotionEventActions { Down = 0, Up = 1, Move = 2, Cancel = 3 }

    public sealed class MotionEvent
    {
        public MotionEventActions ActionMasked { get; private set; }

        /// <summary>
        /// Only the action is kept; the times, coordinates and meta state are dropped, while
        /// Android's MotionEvent reports them.
        /// </summary>
        public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float x, float y, int metaState) =>
            new MotionEvent { ActionMasked = action };
    }

    [Flags]
    public enum GravityFlags { Center = 0x11, CenterVertical = 0x10 }

    public enum TextAlignment { Inherit = 0, TextStart = 2 }

    public enum LayerType { None = 0, Software = 1 }

    public enum ViewStates { Visible = 0, Gone = 8 }
}
