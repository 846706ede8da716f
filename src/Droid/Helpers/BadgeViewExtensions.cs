/*
 * Android helpers that copy a page's TabBadge text onto its tab's BadgeView: once from the page,
 * and again whenever that attached property changes.
 */
using System.ComponentModel;
using Plugin.Badge.Abstractions;
using Plugin.Badge.Droid;
using Xamarin.Forms;

namespace BriteNo.Droid.Helpers
{
    public static class BadgeViewExtensions
    {
        /// <summary>Shows the page's badge text (TabBadge.BadgeText) on its tab's badge.</summary>
        public static void UpdateFromElement(this BadgeView badgeView, Page element)
        {
            badgeView.Text = TabBadge.GetBadgeText(element);
        }

        /// <summary>
        /// Any other property change is ignored, so the badge is only rewritten when BadgeText
        /// changes.
        /// </summary>
        public static void UpdateFromPropertyChangedEvent(this BadgeView badgeView, Element element, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == TabBadge.BadgeTextProperty.PropertyName)
                badgeView.Text = TabBadge.GetBadgeText(element);
        }
    }
}
