/*
 * Draws a grey full Ellipse as the track and a Path arc over it in the same Grid cell. DrawArc
 * rebuilds the arc's geometry whenever ProgressValue changes and whenever the view's size changes.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Shapes;

namespace BriteNo.Views.Career
{
    /// <summary>A ring that fills clockwise from the top by ProgressValue (0 to 1), drawn with Forms shapes.</summary>
    public class ProgressRing : ContentView
    {
        public static readonly BindableProperty ProgressValueProperty = BindableProperty.Create(nameof(ProgressValue), typeof(double), typeof(ProgressRing), 0d,
            propertyChanged: (bindable, oldValue, newValue) => ((ProgressRing)bindable).DrawArc());
        /// <summary>
        /// Only the arc's brush follows RingColor. The arc starts with the default colour because a
        /// default value never fires this callback.
        /// </summary>
        public static readonly BindableProperty RingColorProperty = BindableProperty.Create(nameof(RingColor), typeof(Color), typeof(ProgressRing), Color.FromHex("#F7C639"),
            propertyChanged: (bindable, oldValue, newValue) => ((ProgressRing)bindable).Arc.Stroke = new SolidColorBrush((Color)newValue));

        public double ProgressValue { get { return (double)GetValue(ProgressValueProperty); } set { SetValue(ProgressValueProperty, value); } }
        public Color RingColor { get { return (Color)GetValue(RingColorProperty); } set { SetValue(RingColorProperty, value); } }

        const double Thickness = 8;
        readonly Ellipse Track = new Ellipse { Stroke = new SolidColorBrush(Color.FromHex("#303030")), StrokeThickness = Thickness };
        readonly Path Arc = new Path { Stroke = new SolidColorBrush(Color.FromHex("#F7C639")), StrokeThickness = Thickness, StrokeLineCap = PenLineCap.Round };

        public ProgressRing()
        {
            Content = new Grid { Children = { Track, Arc } };
            // The view has no size yet when ProgressValue is first set, so the arc is drawn again
            // once layout gives it one.
            SizeChanged += (s, e) => DrawArc();
        }

        void DrawArc()
        {
            double size = Math.Min(Width, Height);
            // Clamped below 1 because an arc whose end equals its start point draws nothing;
            // 0.9999 leaves an almost closed ring.
            double progress = Math.Max(0, Math.Min(ProgressValue, 0.9999));
            if (size <= Thickness || progress <= 0)
            {
                Arc.Data = null;
                return;
            }
            // The radius is inset by half the stroke on each side, and the angle is moved a
            // quarter turn back so that zero sits at the top. With size 100 and progress 0.25:
            // radius 46, center 50, angle 0, and the end point is (96, 50).
            double radius = (size - Thickness) / 2, center = size / 2, angle = 2 * Math.PI * progress - Math.PI / 2;
            var figure = new PathFigure { StartPoint = new Point(center, center - radius) };
            figure.Segments.Add(new ArcSegment
            {
                Point = new Point(center + radius * Math.Cos(angle), center + radius * Math.Sin(angle)),
                Size = new Size(radius, radius),
                IsLargeArc = progress > 0.5,
                SweepDirection = SweepDirection.Clockwise
            });
            var geometry = new PathGeometry();
            geometry.Figures.Add(figure);
            Arc.Data = geometry;
        }
    }
}
