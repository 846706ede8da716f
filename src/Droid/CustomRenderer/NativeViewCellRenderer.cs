/*
 * Gives every ViewCell row the listitem drawable as its background.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using BriteNo.Droid.CustomRenderer;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(ViewCell), typeof(NativeViewCellRenderer))]
namespace BriteNo.Droid.CustomRenderer
{
    class NativeViewCellRenderer : ViewCellRenderer
    {
        /// <summary>
        /// The base may hand back a recycled convertView. Setting the background on every call
        /// means reused rows get it too. If that fails, the error is swallowed and the view is
        /// returned as the base built it.
        /// </summary>
        protected override global::Android.Views.View GetCellCore(Cell item, global::Android.Views.View convertView,
               ViewGroup parent, Context context)
        {
            var view = base.GetCellCore(item, convertView, parent, context);
            try
            {
                view.SetBackgroundResource(Resource.Drawable.listitem);
            }
            catch (Exception)
            {
                
            }
            return view;
        }
    }
}
