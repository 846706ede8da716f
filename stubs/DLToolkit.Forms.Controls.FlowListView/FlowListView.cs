// Stand-in for the DLToolkit.Forms.Controls.FlowListView package: a ListView whose rows hold FlowColumnCount
// items each, every item laid out with FlowColumnTemplate (a View, or a ViewCell whose View is used).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Xamarin.Forms;

namespace DLToolkit.Forms.Controls
{
    public class FlowListView : ListView
    {
        public static readonly BindableProperty FlowItemsSourceProperty =
            BindableProperty.Create(nameof(FlowItemsSource), typeof(IList), typeof(FlowListView), null,
                propertyChanged: (b, o, n) => ((FlowListView)b).OnFlowItemsSourceChanged((IList)o, (IList)n));
        public static readonly BindableProperty FlowColumnCountProperty =
            BindableProperty.Create(nameof(FlowColumnCount), typeof(int?), typeof(FlowListView), null,
                propertyChanged: (b, o, n) => ((FlowListView)b).Regroup());
        public static readonly BindableProperty FlowColumnTemplateProperty =
            BindableProperty.Create(nameof(FlowColumnTemplate), typeof(DataTemplate), typeof(FlowListView), null,
                propertyChanged: (b, o, n) => ((FlowListView)b).Regroup());

        public IList FlowItemsSource { get => (IList)GetValue(FlowItemsSourceProperty); set => SetValue(FlowItemsSourceProperty, value); }
        public int? FlowColumnCount { get => (int?)GetValue(FlowColumnCountProperty); set => SetValue(FlowColumnCountProperty, value); }
        public DataTemplate FlowColumnTemplate { get => (DataTemplate)GetValue(FlowColumnTemplateProperty); set => SetValue(FlowColumnTemplateProperty, value); }

        /// <summary>Raised with the item (not the row) whose column was tapped.</summary>
        public event EventHandler<ItemTappedEventArgs> FlowItemTapped;

        public FlowListView() : base(ListViewCachingStrategy.RetainElement)
        {
            SelectionMode = ListViewSelectionMode.None;
            ItemTemplate = new DataTemplate(() => new FlowRowCell(this));
        }

        public static void Init() { }

        /// <summary>Scrolls to the row that holds the item.</summary>
        public void FlowScrollTo(object item, ScrollToPosition position, bool animated)
        {
            var row = (ItemsSource as IEnumerable<IList<object>>)?.FirstOrDefault(r => r.Contains(item))
                      ?? (ItemsSource as IEnumerable<IList<object>>)?.FirstOrDefault();
            if (row != null) ScrollTo(row, position, animated);
        }

        void OnFlowItemsSourceChanged(IList oldList, IList newList)
        {
            if (oldList is INotifyCollectionChanged o) o.CollectionChanged -= OnFlowCollectionChanged;
            if (newList is INotifyCollectionChanged n) n.CollectionChanged += OnFlowCollectionChanged;
            Regroup();
        }

        void OnFlowCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => Regroup();

        /// <summary>Cuts FlowItemsSource into rows of FlowColumnCount items (1 when unset).</summary>
        void Regroup()
        {
            var items = FlowItemsSource;
            if (items == null) { ItemsSource = null; return; }
            int columns = Math.Max(1, FlowColumnCount ?? 1);
            var rows = new List<IList<object>>();
            List<object> row = null;
            foreach (var item in items)
            {
                if (row == null || row.Count == columns) rows.Add(row = new List<object>(columns));
                row.Add(item);
            }
            ItemsSource = rows;
        }

        internal View CreateColumn(object item)
        {
            object content = FlowColumnTemplate is DataTemplateSelector s ? s.SelectTemplate(item, this).CreateContent()
                           : FlowColumnTemplate?.CreateContent();
            View view = content as View ?? (content as ViewCell)?.View ?? new Label { Text = item?.ToString() };
            view.BindingContext = item;
            var tap = new TapGestureRecognizer();
            tap.Tapped += (s, e) => FlowItemTapped?.Invoke(this, new ItemTappedEventArgs(null, item));
            view.GestureRecognizers.Add(tap);
            return view;
        }

        /// <summary>One row: a grid of FlowColumnCount equal columns.</summary>
        class FlowRowCell : ViewCell
        {
            readonly FlowListView owner;
            public FlowRowCell(FlowListView owner) { this.owner = owner; }

            protected override void OnBindingContextChanged()
            {
                base.OnBindingContextChanged();
                var grid = new Grid { ColumnSpacing = 0, RowSpacing = 0 };
                int columns = Math.Max(1, owner.FlowColumnCount ?? 1);
                for (int i = 0; i < columns; i++) grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                if (BindingContext is IList<object> row)
                    for (int i = 0; i < row.Count; i++) grid.Children.Add(owner.CreateColumn(row[i]), i, 0);
                View = grid;
            }
        }
    }
}
