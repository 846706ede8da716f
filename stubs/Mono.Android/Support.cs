// Stand-in for the Android support libraries (Xamarin.Android.Support.*), as the renderers name them:
// ContextCompat, ViewPager, TabLayout with its tabs, BottomNavigationItemView.
using System.Collections.Generic;
using Android.Content;
using Android.Graphics.Drawables;

namespace Android.Support.V4.Content
{
    public static class ContextCompat
    {
        public static Drawable GetDrawable(Context context, int id) => context.Resources.GetDrawable(id);
    }
}

namespace Android.Support.V4.View
{
    public class ViewPager : Android.Views.ViewGroup
    {
        public ViewPager(Context context) : base(context) { }
    }
}

namespace Android.Support.Design.Widget
{
    public class TabLayout : Android.Widget.HorizontalScrollView
    {
        readonly List<Tab> _tabs = new List<Tab>();

        public TabLayout(Context context) : base(context) { }

        public Tab NewTab() => new Tab(Context);
        /// <summary>
        /// The tab is only stored in a list: no tab view is added and nothing is selected, unlike
        /// the support library, which selects the first tab added.
        /// </summary>
        public void AddTab(Tab tab) => _tabs.Add(tab);

        public class Tab
        {
            readonly Context _context;
            internal Tab(Context context) { _context = context; }

            public string Text { get; set; }
            public Drawable Icon { get; set; }
            public Android.Views.View CustomView { get; private set; }

            // The layout is not inflated: the tab shows a blank view for it.
            public Tab SetCustomView(int layoutResId)
            {
                _context.Resources.GetResourceEntryName(layoutResId);
                CustomView = new Android.Views.View(_context);
                return this;
            }
        }
    }
}

namespace Android.Support.Design.Internal
{
    public class BottomNavigationItemView : Android.Views.ViewGroup
    {
        public BottomNavigationItemView(Context context) : base(context) { }
    }
}
