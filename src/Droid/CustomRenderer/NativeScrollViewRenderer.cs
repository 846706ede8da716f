/*
 * Hides both scroll bars of CustomScrollView controls by turning them off whenever the element
 * raises a property change.
 */
using System;
using System.ComponentModel;
using Android.Content;
using BriteNo.CustomControls;
using BriteNo.Droid.CustomRenderer;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(CustomScrollView), typeof(NativeScrollViewRenderer))]
namespace BriteNo.Droid.CustomRenderer
{
    public class NativeScrollViewRenderer : ScrollViewRenderer
    {
        public NativeScrollViewRenderer(Context context) : base(context)
        {

        }

        protected override void OnElementChanged(VisualElementChangedEventArgs e)
        {
            base.OnElementChanged(e);
            // Subscribes only on the first attach to a non-null element and skips any re-attach,
            // so the handler is added once per renderer.
            if (e.OldElement != null || this.Element == null) return;

            e.NewElement.PropertyChanged += OnElementPropetyChanged;
        }

        /// <summary>
        /// The scroll bars stay visible until the element raises its first property change after
        /// attach.
        /// </summary>
        private void OnElementPropetyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                this.HorizontalScrollBarEnabled = false;
                this.VerticalScrollBarEnabled = false;
            }
            catch (Exception)
            {
               
            }
        }
    }
}
