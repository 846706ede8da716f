/*
 * Adjusts the app-compat tabbed page on Android. Before each layout pass, it flips the renderer's
 * view group and its tab strip and pager vertically with ScaleY set to -1, hides the tab strip,
 * and turns off pager swiping through reflection. When a new page is attached, it enlarges the
 * icons of bottom-navigation items found under the first child. Errors in both steps are
 * swallowed, so layout still runs.
 */
using System;
using Android.Content;
using BriteNo.UtilityClasses;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms.Platform.Android.AppCompat;
using AView = Android.Views.View;

namespace BriteNo.Droid.CustomRenderer
{
    class MainPageTabPageRenderer : Xamarin.Forms.Platform.Android.AppCompat.TabbedPageRenderer
    {
        public MainPageTabPageRenderer(Context context) : base(context)
        {
        }
        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            try
            {
                // Runs before the base lays out children on every pass. The scales are assigned
                // rather than toggled, so repeated layouts do not undo them.
                this.InvertLayoutThroughScale();
                base.OnLayout(changed, l, t, r, b);
            }
            catch (Exception ex)
            {
                string StrError = ex.Message;
            }
        }
        protected override void OnElementChanged(ElementChangedEventArgs<TabbedPage> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement != null)
            {
                // Treats the first child as a view group. In each child that is a
                // BottomNavigationItemView, the first child is taken as the icon ImageView and
                // given 400 by 400 pixel layout parameters.
                var parentView = (Android.Views.ViewGroup)this.GetChildAt(0);
                for (int i = 0; i < parentView.ChildCount; i++)
                {
                    var child = parentView.GetChildAt(i);
                    if (child is Android.Support.Design.Internal.BottomNavigationItemView)
                    {
                        Android.Widget.ImageView _imgView = ((Android.Views.ViewGroup)child).GetChildAt(0) as Android.Widget.ImageView;
                        Android.Views.ViewGroup.LayoutParams objLP = _imgView.LayoutParameters;
                        objLP.Height = 400;
                        objLP.Width = 400;
                        _imgView.LayoutParameters = objLP;
                    }
                }
            }
        }

        void InvertLayoutThroughScale()
        {
            try
            {
                // The outer flip mirrors everything inside the group. Flipping the pager and tab
                // strip again turns their content upright while their position stays mirrored.
                ViewGroup.ScaleY = -1;
                Android.Support.Design.Widget.TabLayout StrTabLayout = null;
                Android.Support.V4.View.ViewPager objPager = null;
                for (int i = 0; i < this.ChildCount; i++)
                {
                    AView childView = this.GetChildAt(i);
                    if (childView is Android.Support.Design.Widget.TabLayout)
                        StrTabLayout = (Android.Support.Design.Widget.TabLayout)childView;
                    else if (childView is Android.Support.V4.View.ViewPager)
                        objPager = (Android.Support.V4.View.ViewPager)childView;
                }
                if (StrTabLayout != null)
                {
                    StrTabLayout.ScaleY = -1;
                    StrTabLayout.Visibility = Android.Views.ViewStates.Gone;
                }
                if (objPager != null)
                {
                    objPager.ScaleY = -1;
                    // Looks up EnableGesture by name on the pager's runtime type and sets it false
                    // to stop swipe paging. If the type has no such property, GetProperty returns
                    // null, and the resulting exception is caught and logged below.
                    System.Reflection.PropertyInfo objPropertyInfo = objPager.GetType().GetProperty("EnableGesture");
                    objPropertyInfo.SetValue(objPager, false, null);
                }
            }
            catch (Exception ex) {
                ModCommon.TraceLog("Error MainPageTabPageRenderer-InvertLayoutThroughScale " + ex.Message.ToString());
            }
        }
    }
}
