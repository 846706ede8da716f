/*
 * Moves the TabView tab strip below the pages and adds a badge to each tab. OnLayout flips the
 * layout with vertical scales before each base layout. After attach and a delay, Initialize finds
 * the native LinearLayout that holds the tab views and calls AddTabBadge for each tab; OnTabAdded
 * does the same for pages added later. BadgeViews maps each page to its badge, so a page's
 * property changes reach that badge through OnTabbedPagePropertyChanged. Cleanup removes the
 * subscriptions and clears the map and the layout reference.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using BriteNo.CustomControls;
using BriteNo.Droid.CustomRenderer;
using BriteNo.Droid.Helpers;
using BriteNo.UtilityClasses;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using AndroidViewGroup = Android.Views.ViewGroup;
using AndroidLinearLayout = Android.Widget.LinearLayout;
using AndroidView = Android.Views.View;
using AndroidTabLayout = Android.Support.Design.Widget.TabLayout;
using AndroidViewPager = Android.Support.V4.View.ViewPager;
using XamarinTabbedPageRenderer = Xamarin.Forms.Platform.Android.AppCompat.TabbedPageRenderer;
using AppcompatTabbedPage = Xamarin.Forms.Platform.Android.AppCompat.TabbedPageRenderer;
using AndroidTab = Android.Support.Design.Widget.TabLayout.Tab;
using AndroidHorizontalScrollView = Android.Widget.HorizontalScrollView;
using Plugin.Badge.Abstractions;
using Plugin.Badge.Droid;

[assembly: ExportRenderer(typeof(TabView), typeof(TabPageRenderer))]
namespace BriteNo.Droid.CustomRenderer
{
    /// <summary>
    /// TabView renderer.
    /// </summary>
    internal class TabPageRenderer : XamarinTabbedPageRenderer
    {

        /// <summary>
        /// Delay between attach and Initialize; it is static, so every instance shares it.
        /// </summary>
        public static int InitializationDelayInMiliseconds { get; set; } = 600;
        /// <summary>
        /// Wait in milliseconds before a newly added page's tab index is looked up in OnTabAdded.
        /// </summary>
        protected const int DelayBeforeTabAdded = 10;
        /// <summary>
        /// Set by Initialize. It is null until then and again after Cleanup, and in that case
        /// AddTabBadge fails and logs the error.
        /// </summary>
        protected AndroidLinearLayout _tabLinearLayout;
        /// <summary>
        /// Keyed by the page that owns the badge. AddTabBadge replaces entries, OnTabRemoved
        /// removes them and Cleanup clears them all.
        /// </summary>
        protected readonly System.Collections.Generic.Dictionary<Element, BadgeView> BadgeViews = new System.Collections.Generic.Dictionary<Element, BadgeView>();

        public TabPageRenderer(Context context) : base(context)
        {

        }

        protected override async void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();

            // Initialize runs on every attach, but only after the delay.
            await Task.Delay(InitializationDelayInMiliseconds);

            Initialize();
        }

        protected virtual void Initialize()
        {
            try
            {
                Android.Views.IViewParent rootViewGroup = ViewGroup;

                while (rootViewGroup.Parent?.Parent != null) rootViewGroup = rootViewGroup.Parent;

                if (!(rootViewGroup is AndroidViewGroup parentViewGroup)) return;

                for (var index = 0; index < parentViewGroup.ChildCount; index++)
                {
                    // The ?? keeps the first match, so later children are searched only while
                    // nothing has been found yet.
                    _tabLinearLayout = _tabLinearLayout ?? ((parentViewGroup.GetChildAt(index) as AndroidViewGroup)?.FindChildOfType<AndroidHorizontalScrollView>()?.FindChildOfType<AndroidLinearLayout>());
                }

                if (_tabLinearLayout == null || _tabLinearLayout.ChildCount == 0) return;

                // Every tab already present gets its badge here; later tabs get theirs as pages are
                // added through OnTabAdded.
                for (var tabIndex = 0; tabIndex < _tabLinearLayout.ChildCount; tabIndex++)
                    AddTabBadge(tabIndex);
            }
            catch (System.Exception ex)
            {
                ModCommon.TraceLog("Error TabPageRenderer Initialize = " + ex.Message);
            }
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            try
            {
                // Runs before the base layout on every pass; the scale assignments give the same
                // result each time.
                InvertLayoutThroughScale();

                base.OnLayout(changed, l, t, r, b);
            }
            catch (System.Exception ex)
            {
                ModCommon.TraceLog("Error TabPageRenderer OnLayout = " + ex.Message);
            }
        }

        private void InvertLayoutThroughScale()
        {
            try
            {
                // The whole group is mirrored vertically, then the tab layout and the pager are
                // each mirrored again. Their contents read upright while their order on screen is
                // reversed.
                ViewGroup.ScaleY = -1;
                AndroidTabLayout tabLayout = null;
                AndroidViewPager viewPager = null;
                for (var i = 0; i < this.ChildCount; i++)
                {
                    var child = GetChildAt(i);

                    if (child is AndroidTabLayout)
                        tabLayout = child as AndroidTabLayout;
                    else if (child is AndroidViewPager)
                        viewPager = child as AndroidViewPager;
                }

                tabLayout.ScaleY = viewPager.ScaleY = -1;
                // The negative top padding pulls the pager up by the tab height: a tab strip 56
                // pixels tall gives padding -56. If either child was not found, the null reference
                // is caught and logged.
                viewPager.SetPadding(0, -tabLayout.MeasuredHeight, 0, 0);
            }
            catch (System.Exception ex)
            {
                ModCommon.TraceLog("Error TabPageRenderer InvertLayoutThroughScale = " + ex.Message);
            }
        }

        protected override void SetTabIcon(AndroidTab PageTab, Xamarin.Forms.FileImageSource icon)
        {
            try
            {
                base.SetTabIcon(PageTab, icon);
                if (PageTab != null)
                {
                    // Replaces the tab's view with the DeleteTabBar layout and shows the icon as
                    // the background of its imgTab image.
                    PageTab.SetCustomView(Resource.Layout.DeleteTabBar);

                    var imageView = PageTab.CustomView.FindViewById<Android.Widget.ImageView>(Resource.Id.imgTab);
                    if (imageView != null)
                        imageView.SetBackgroundDrawable(PageTab.Icon);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TabPageRenderer SetTabIcon = " + ex.Message);
            }
        }

        protected override void OnElementChanged(ElementChangedEventArgs<TabbedPage> e)
        {
            try
            {
                base.OnElementChanged(e);

                // Handlers are removed from the current element before they are added, which keeps
                // exactly one subscription of each even if this runs again for the same element.
                // Cleanup also clears the badge map and the layout reference.
                Cleanup(e.OldElement);
                Cleanup(Element);

                Element.ChildAdded += OnTabAdded;
                Element.ChildRemoved += OnTabRemoved;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TabPageRenderer OnElementChanged = " + ex.Message);
            }

        }

        private void OnTabRemoved(object sender, ElementEventArgs e)
        {
            try
            {
                e.Element.PropertyChanged -= OnTabbedPagePropertyChanged;

                BadgeViews.Remove(e.Element);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TabPageRenderer OnTabRemoved = " + ex.Message);
            }
        }

        private async void OnTabAdded(object sender, ElementEventArgs e)
        {
            try
            {
                // Short wait before the page's index is looked up. A page that is not found gives
                // index -1; GetChildAt then returns null and AddTabBadge returns.
                await Task.Delay(DelayBeforeTabAdded);

                if (!(e.Element is Page page)) return;

                var index = (Element as TabView).Children.IndexOf(page);
                AddTabBadge(index);
                
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TabPageRenderer OnTabAdded = " + ex.Message);
            }
        }

        private void AddTabBadge(int tabIndex)
        {
            try
            {
                // Skips indexes that have no tab view and indexes past the element's page count.
                if (!(_tabLinearLayout.GetChildAt(tabIndex) is AndroidViewGroup tabViewGroup) || tabIndex >= this.Element.Children.Count) return;

                var child = TabBadge.GetChildPageWithBadge(this.Element, tabIndex);

                // Reuses a badge already in the tab. Otherwise one is created on the tab's first
                // TextView, and a tab without a TextView gets no badge.
                var badgeView = tabViewGroup.FindChildOfType<BadgeView>();
                if (badgeView == null)
                {
                    var smallLabel = tabViewGroup.FindChildOfType<Android.Widget.TextView>();
                    if (smallLabel == null) return;

                    badgeView = BadgeView.ForTarget(this.Context, smallLabel);
                }

                // The indexer assignment replaces any earlier badge for the same page rather than
                // throwing on a duplicate key.
                BadgeViews[child] = badgeView;

                badgeView.UpdateFromElement(child);

                child.PropertyChanged += OnTabbedPagePropertyChanged;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TabPageRenderer AddTabBadge = " + ex.Message);
            }
        }

        protected virtual void OnTabbedPagePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                if (!(sender is Element elementSender)) return;

                // Senders that have no tracked badge are ignored.
                if (BadgeViews.TryGetValue(elementSender, out BadgeView badge))
                {
                    badge.UpdateFromPropertyChangedEvent(elementSender, e);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TabPageRenderer OnTabbedPagePropertyChanged = " + ex.Message);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Handlers are removed before base disposal, while Element is still available.
            Cleanup(Element);

            base.Dispose(disposing);
        }

        private void Cleanup(TabbedPage page)
        {
            // A null page, such as OldElement on first attach, does nothing.
            if (page == null) return;

            foreach (Page child in page.Children)
                child.PropertyChanged -= OnTabbedPagePropertyChanged;

            page.ChildRemoved -= OnTabRemoved;
            page.ChildAdded -= OnTabAdded;

            BadgeViews.Clear();

            _tabLinearLayout = null;
        }

    }
}
