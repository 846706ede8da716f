// Stand-in for the tab badge plugin: a page's badge text (TabBadge.BadgeText) and the badge view the Android
// tab renderer puts next to a tab's label.
using Android.Content;
using Android.Views;
using Xamarin.Forms;

namespace Plugin.Badge.Abstractions
{
    public static class TabBadge
    {
        public static readonly BindableProperty BadgeTextProperty = BindableProperty.CreateAttached("BadgeText", typeof(string), typeof(TabBadge), default(string));

        public static string GetBadgeText(BindableObject view) => (string)view.GetValue(BadgeTextProperty);

        // The tab's page; for a NavigationPage tab, its root page.
        public static Page GetChildPageWithBadge(this TabbedPage parentTabbedPage, int tabIndex)
        {
            var page = parentTabbedPage.Children[tabIndex];
            return page is NavigationPage navigation ? navigation.RootPage : page;
        }
    }
}

namespace Plugin.Badge.Droid
{
    public class BadgeView : Android.Widget.TextView
    {
        BadgeView(Context context) : base(context) { }

        // A badge placed beside the target, in the target's group.
        public static BadgeView ForTarget(Context context, Android.Views.View target)
        {
            var badge = new BadgeView(context);
            (target.Parent as ViewGroup)?.AddView(badge);
            return badge;
        }
    }
}
