/*
 * Wraps a single ListView as the whole content of the view. Setting ItemDataSource feeds the list,
 * a template turns each item into a label, and a tap clears the selection before ItemClick is
 * raised.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Xamarin.Forms;

namespace BriteNo.NativeControls
{
    /// <summary>
    /// The cashier's drop-down: a list under a field that shows ItemDataSource (strings, or items shown by DisplayMember)
    /// and raises ItemClick with the tapped item (ItemTappedEventArgs). IndexDataSource holds each entry's index.
    /// </summary>
    public class DropDownList : ContentView
    {
        /// <summary>
        /// The change callback hands the new collection straight to the inner ListView, so
        /// assigning a new source redraws the list at once.
        /// </summary>
        public static readonly BindableProperty ItemDataSourceProperty = BindableProperty.Create(nameof(ItemDataSource), typeof(IEnumerable), typeof(DropDownList), null,
            propertyChanged: (b, o, n) => ((DropDownList)b).List.ItemsSource = (IEnumerable)n);

        readonly ListView List;

        public event EventHandler ItemClick;

        public IEnumerable ItemDataSource { get { return (IEnumerable)GetValue(ItemDataSourceProperty); } set { SetValue(ItemDataSourceProperty, value); } }
        public List<int> IndexDataSource { get; set; }
        public string DisplayMember { get; set; }

        public DropDownList()
        {
            // Uneven rows are off with a 40-unit row height, so every entry is the same height.
            List = new ListView { BackgroundColor = Color.FromHex("#2C2D2E"), HasUnevenRows = false, RowHeight = 40, SeparatorColor = Color.Gray };
            List.ItemTemplate = new DataTemplate(() =>
            {
                var label = new Label { TextColor = Color.White, VerticalTextAlignment = TextAlignment.Center, Margin = new Thickness(10, 0) };
                // The text is recomputed whenever a cell gets a new item, so a reused cell shows
                // its current item rather than an earlier one.
                label.BindingContextChanged += (s, e) => label.Text = DisplayText(label.BindingContext);
                return new ViewCell { View = label };
            });
            List.ItemTapped += (s, e) =>
            {
                // Clearing the selection lets the same entry be tapped again and leaves no
                // highlight behind.
                List.SelectedItem = null;
                // Handlers receive ItemTappedEventArgs typed as EventArgs and must cast it to
                // reach the item.
                ItemClick?.Invoke(this, e);
            };
            Content = List;
        }

        string DisplayText(object item)
        {
            if (item == null || item is string || string.IsNullOrEmpty(DisplayMember)) return item?.ToString();
            // Reflection reads the named property: with DisplayMember "Name", an item's Name value
            // is shown, while a missing property or a null value leaves the label empty.
            return item.GetType().GetRuntimeProperty(DisplayMember)?.GetValue(item)?.ToString();
        }
    }
}
