/*
 * Draws NativeImageCircle images as circles. DrawChild clips the child to a circle centred in the
 * view with a radius of half the smaller side, strokes a border on that circle, and fills a dark
 * disc. It then draws the child's drawing-cache bitmap again, clipped to the same circle. Below
 * API 18 the renderer switches to software layering when first attached. If any drawing step
 * throws, the child is drawn again by the base without any clipping.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using BriteNo.Droid.CustomRenderer;
using BriteNo.NativeControls;
using BriteNo.UtilityClasses;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportRenderer(typeof(NativeImageCircle), typeof(NativeImageCircleRenderer))]
namespace BriteNo.Droid.CustomRenderer
{
    class NativeImageCircleRenderer : ImageRenderer
    {
        public NativeImageCircleRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(Xamarin.Forms.Platform.Android.ElementChangedEventArgs<Xamarin.Forms.Image> e)
        {
            base.OnElementChanged(e);

            if (e.OldElement == null)
            {
                // On API levels below 18, path clipping is not supported with hardware
                // acceleration, so the view is drawn in software.
                if ((int)Build.VERSION.SdkInt < 18)
                {
                    SetLayerType(LayerType.Software, null);
                }
            }
        }

        protected override bool DrawChild(Canvas canvas, Android.Views.View child, long drawingTime)
        {
            try
            {
                var result = false;
                // Example: a 120 by 80 view gives min 80, halved to a radius of 40, centred at
                // (60, 40). half_pen_width is zero, so it adds nothing.
                int smallest = System.Math.Min(Width, Height) / 2;
                int half_pen_width = 0;
                smallest = smallest + half_pen_width;

                var path = new Path();
                path.AddCircle(Width / 2, Height / 2, smallest, Path.Direction.Ccw);
                canvas.Save();
                canvas.ClipPath(path);
                // This result is the method's return value; everything drawn after it is extra
                // painting on the same canvas.
                result = base.DrawChild(canvas, child, drawingTime);
                canvas.Restore();

                path = new Path();
                path.AddCircle(Width / 2, Height / 2, smallest, Path.Direction.Ccw);

                var borderPaint = new Paint();
                borderPaint.AntiAlias = true;
                borderPaint.StrokeWidth = 5;
                borderPaint.SetStyle(Paint.Style.Stroke);
                borderPaint.Color = Android.Graphics.Color.ParseColor("#D6432E");
                canvas.DrawPath(path, borderPaint);

                var backroundPaint = new Paint();
                backroundPaint.AntiAlias = true;
                backroundPaint.StrokeWidth = 5;
                backroundPaint.SetStyle(Paint.Style.Fill);
                backroundPaint.Color = Android.Graphics.Color.ParseColor("#2D2D2D");
                // The filled disc covers the first clipped drawing and the inner half of the
                // 5-pixel border stroke, so only the outer half of the stroke stays visible around
                // the bitmap drawn next.
                canvas.DrawCircle(Width / 2, Height / 2, smallest, backroundPaint);

                child.DrawingCacheEnabled = true;
                canvas.Save();
                canvas.ClipPath(path);
                // Draws the child's cached bitmap at the origin, so the drawing assumes the child
                // fills the renderer from its top-left corner.
                canvas.DrawBitmap(child.GetDrawingCache(true), 0, 0, new Paint());
                canvas.Restore();

                borderPaint.Dispose();
                backroundPaint.Dispose();
                path.Dispose();

                return result;
            }
            catch (Exception ex)
            {
            }
            // Reached only after an exception above.
            return base.DrawChild(canvas, child, drawingTime);
        }
    }
}
