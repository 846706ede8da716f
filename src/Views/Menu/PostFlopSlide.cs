/*
 * Rebuilds the whole content each time Options changes. The string is split on commas with empty
 * entries dropped, each trimmed item becomes a 40-unit row with a tappable label, and a rounded
 * frame placed as the first child spans every row as the background.
 */
using System;
using BriteNo.UtilityClasses;
using Xamarin.Forms;

namespace BriteNo.Views.Menu
{
    /// <summary>
    /// The drop-down of one bet button of the game settings: one row a choice (Options, comma-separated),
    /// a tap on a row raises PostFlopCommand with the choice.
    /// </summary>
    public class PostFlopSlide : ContentView
    {
        public event PostFlopCommandDelegate PostFlopCommand;

        /// <summary>
        /// The callback runs only when the value changes, so a slide whose Options is never set to
        /// something other than "" keeps no content.
        /// </summary>
        public static readonly BindableProperty OptionsProperty = BindableProperty.Create(nameof(Options), typeof(string), typeof(PostFlopSlide), "",
            propertyChanged: (bindable, oldValue, newValue) => ((PostFlopSlide)bindable).LoadOptions((string)newValue));

        public string Options { get { return (string)GetValue(OptionsProperty); } set { SetValue(OptionsProperty, value); } }

        void LoadOptions(string options)
        {
            try
            {
                var grid = new Grid { RowSpacing = 0, Children = { new RoundedBoxView.Forms.Plugin.Abstractions.RoundedBoxView { BackgroundColor = Color.FromHex("#191919"), BorderColor = Color.FromHex("#303030"), BorderThickness = 1, CornerRadius = 1 } } };
                // For example, "Disable, Min,,1/2 Pot" gives three rows: "Disable", "Min" and "1/2
                // Pot".
                string[] items = (options ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < items.Length; i++)
                {
                    string item = items[i].Trim();
                    grid.RowDefinitions.Add(new RowDefinition { Height = 40 });
                    var label = new Label { Text = item, TextColor = Color.White, FontSize = 12, VerticalOptions = LayoutOptions.Center, Margin = new Thickness(10, 0) };
                    var tap = new TapGestureRecognizer();
                    // item is declared inside the loop, so each row's tap raises its own text
                    // rather than the last item's.
                    tap.Tapped += (s, e) => PostFlopCommand?.Invoke(item);
                    label.GestureRecognizers.Add(tap);
                    Grid.SetRow(label, i);
                    grid.Children.Add(label);
                }
                // A row span of 0 is not valid, so empty options still give span 1. With three
                // items, the frame spans rows 0 to 2, which is 120 units.
                Grid.SetRowSpan(grid.Children[0], Math.Max(1, items.Length));
                Content = grid;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Menus-PostFlopSlide-LoadOptions " + ex.Message);
            }
        }
    }
}
