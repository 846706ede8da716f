/*
 * Replaces the stock renderer for every Xamarin.Forms ListView in the app. Element changes go to
 * the base ListViewRenderer first; the try block afterwards only reads the native Android ListView
 * when a new element is attached.
 */
using System;
using Android.Content;
using BriteNo.Droid.CustomRenderer;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(ListView), typeof(NativeListViewRenderer))]
namespace BriteNo.Droid.CustomRenderer
{
    class NativeListViewRenderer : ListViewRenderer
    {
        public NativeListViewRenderer(Context context) :
            base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<ListView> e)
        {
            base.OnElementChanged(e);
            try
            {
                if (e.NewElement != null)
                {
                    Android.Widget.ListView ListView = Control;
                }
            }
            catch (Exception)
            {  
                
            }
        }
    }
}
