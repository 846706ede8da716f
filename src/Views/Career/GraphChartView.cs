/*
 * Rebuilds the whole chart as a new Grid each time a different Chart is assigned. Two rows of
 * BarHeight meet at the zero line: the upper one holds non-negative values and the lower one
 * negative values. An auto-height row below carries each day's key. Changing Entries in place, or
 * changing BarHeight later, does not redraw.
 */
using System;
using System.Linq;
using BriteNo.ViewModels.MicochartModel;
using Xamarin.Forms;

namespace BriteNo.Views.Career
{
    /// <summary>Shows a GraphChart as bars: a column a day, green above the line for a win, red below it for a loss.</summary>
    public class GraphChartView : ContentView
    {
        public static readonly BindableProperty ChartProperty = BindableProperty.Create(nameof(Chart), typeof(GraphChart), typeof(GraphChartView), null,
            propertyChanged: (bindable, oldValue, newValue) => ((GraphChartView)bindable).DrawChart());

        public GraphChart Chart { get { return (GraphChart)GetValue(ChartProperty); } set { SetValue(ChartProperty, value); } }

        /// <summary>The height of the tallest bar.</summary>
        public double BarHeight { get; set; } = 60;

        void DrawChart()
        {
            var grid = new Grid { ColumnSpacing = 1, RowSpacing = 0 };
            grid.RowDefinitions.Add(new RowDefinition { Height = BarHeight });
            grid.RowDefinitions.Add(new RowDefinition { Height = BarHeight });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            if (Chart != null && Chart.Entries.Count > 0)
            {
                // Bars scale against the largest absolute value, floored at 1 so all-zero entries
                // don't divide by zero. With values 30 and -60 and BarHeight 60, max is 60 and the
                // bars are 30 and 60 high.
                double max = Math.Max(1, Chart.Entries.Max(x => Math.Abs(x.Value)));
                for (int i = 0; i < Chart.Entries.Count; i++)
                {
                    var entry = Chart.Entries[i];
                    grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                    var bar = new BoxView
                    {
                        HeightRequest = BarHeight * Math.Abs(entry.Value) / max,
                        Color = entry.Value >= 0 ? Color.FromHex("#3CB371") : Color.FromHex("#A71D22"),
                        VerticalOptions = entry.Value >= 0 ? LayoutOptions.End : LayoutOptions.Start
                    };
                    // Zero counts as a win and lands in the upper row with no height.
                    grid.Children.Add(bar, i, entry.Value >= 0 ? 0 : 1);
                    grid.Children.Add(new Label { Text = entry.Key, FontSize = 8, TextColor = Color.FromHex("#D1D1D1"), HorizontalTextAlignment = TextAlignment.Center }, i, 2);
                }
            }
            Content = grid;
        }
    }
}
