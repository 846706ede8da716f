/*
 * Draws a NativeProfileImage's content through a circular clip. OnElementChanged only prepares the
 * layer type. DrawChild builds the circle each time a child is drawn and restores the canvas
 * afterwards.
 */
using Android.Content;
using BriteNo.CustomControls;
using BriteNo.Droid.CustomRenderer;
using BriteNo.NativeControls;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Android.OS;
using Android.Graphics;
using Android.Views;
using System;

[assembly: ExportRenderer(typeof(NativeProfileImage), typeof(NativeProfileImageRenderer))]
namespace BriteNo.Droid.CustomRenderer

{
    /// <summary>
    /// Clips a NativeProfileImage's content to a circle centred in the view.
    /// </summary>
    class NativeProfileImageRenderer : ImageRenderer
    {
        public NativeProfileImageRenderer(Context context) : base(context)
        {

        }
        protected override void OnElementChanged(ElementChangedEventArgs<Image> e)
        {
            base.OnElementChanged(e);

            if (e.OldElement == null)
            {
                // On API levels below 18, clipping to a path is not supported with hardware
                // acceleration, so on first attach the view is moved to a software layer.
                if ((int)Build.VERSION.SdkInt < 18)
                    SetLayerType(LayerType.Software, null);
            }
        }

        protected override bool DrawChild(Canvas canvas, global::Android.Views.View child, long drawingTime)
        {
            try
            {
                // Example: a 300 by 200 view gives 200 / 3 = 66 by integer division, plus 10 = 76,
                // so the circle has radius 76 and is centred at (150, 100).
                int radius = Math.Min(Width, Height) / 3;
                var borderWidth = 10;
                radius += borderWidth;

                Path path = new Path();
                path.AddCircle(Width / 2, Height / 2, (float)radius, Path.Direction.Ccw);
                // Save and Restore bracket the child draw so that the clip does not carry over to
                // later drawing on the same canvas.
                canvas.Save();
                canvas.ClipPath(path);
                bool result = base.DrawChild(canvas, child, drawingTime);
                canvas.Restore();

                return result;
            }
            catch (Exception)
            {
                
            }
            // Reached only after an exception; it draws the child with no clip.
            return base.DrawChild(canvas, child, drawingTime);
        }
    }
}
