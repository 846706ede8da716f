using Android.Views;

namespace BriteNo.Droid.Helpers
{
    public static class ViewGroupExtensions
    {
        /// <summary>The first view of type T below the group, depth first; null if there is none.</summary>
        public static T FindChildOfType<T>(this ViewGroup parent) where T : View
        {
            for (var i = 0; i < (parent?.ChildCount ?? 0); i++)
            {
                var child = parent.GetChildAt(i);
                if (child is T found) return found;
                if (child is ViewGroup group && group.FindChildOfType<T>() is T inner) return inner;
            }
            return null;
        }
    }
}
