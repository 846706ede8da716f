// Stand-in for XamForms.Controls.Calendar: a month grid (title with previous/next arrows, weekday row, day buttons);
// tapping a day selects it and raises DateClicked with that date. Only the properties the app's XAML sets.
using System;
using Xamarin.Forms;

namespace XamForms.Controls
{
    public class Calendar : ContentView
    {
        public event EventHandler<DateTimeEventArgs> DateClicked;

        /// <summary>
        /// These are plain properties rather than bindable ones as in the real control, so bindings
        /// cannot target them and setting one does not redraw: the grid uses the new value only at
        /// the next Draw (parent set, month change or selection).
        /// </summary>
        public Color DatesBackgroundColor { get; set; } = Color.Transparent;
        public Color DatesTextColor { get; set; } = Color.Black;
        public double DatesFontSize { get; set; } = 12;
        public Color DatesBackgroundColorOutsideMonth { get; set; } = Color.Transparent;
        public Color DatesTextColorOutsideMonth { get; set; } = Color.Gray;
        public int BorderWidth { get; set; }
        public Color BorderColor { get; set; } = Color.Transparent;
        public Color WeekdaysTextColor { get; set; } = Color.Black;
        public Color WeekdaysBackgroundColor { get; set; } = Color.Transparent;
        public double WeekdaysFontSize { get; set; } = 12;
        public Color TitleLabelTextColor { get; set; } = Color.Black;
        public double TitleLabelFontSize { get; set; } = 14;
        public Color TitleLeftArrowTextColor { get; set; } = Color.Black;
        public Color TitleRightArrowTextColor { get; set; } = Color.Black;
        public double SelectedFontSize { get; set; } = 12;
        public int SelectedBorderWidth { get; set; }
        public Color SelectedBorderColor { get; set; } = Color.Transparent;
        public Color SelectedTextColor { get; set; } = Color.Black;
        public bool DisableDatesLimitToMaxMinRange { get; set; }
        public Color DisabledBackgroundColor { get; set; } = Color.Transparent;
        public int DisabledBorderWidth { get; set; }
        public Color DisabledBorderColor { get; set; } = Color.Transparent;
        public double DisabledFontSize { get; set; } = 12;
        public Color DisabledTextColor { get; set; } = Color.Gray;

        /// <summary>Days after MaxDate (or before MinDate) are shown disabled.</summary>
        public DateTime? MinDate { get; set; }
        public DateTime? MaxDate { get; set; }

        DateTime? selectedDate;
        public DateTime? SelectedDate { get => selectedDate; set { selectedDate = value; if (value.HasValue) StartDate = value.Value; Draw(); } }

        DateTime startDate = DateTime.Today;
        /// <summary>Any day of the month shown.</summary>
        public DateTime StartDate { get => startDate; set { startDate = new DateTime(value.Year, value.Month, 1); Draw(); } }

        public Calendar()
        {
            startDate = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            Draw();
        }

        protected override void OnParentSet()
        {
            base.OnParentSet();
            Draw();
        }

        void Draw()
        {
            var grid = new Grid { RowSpacing = 1, ColumnSpacing = 1, BackgroundColor = DatesBackgroundColor };
            for (int c = 0; c < 7; c++) grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            var left = new Button { Text = "<", TextColor = TitleLeftArrowTextColor, BackgroundColor = Color.Transparent, StyleId = "CalendarPrevious" };
            left.Clicked += (s, e) => StartDate = startDate.AddMonths(-1);
            var right = new Button { Text = ">", TextColor = TitleRightArrowTextColor, BackgroundColor = Color.Transparent, StyleId = "CalendarNext" };
            right.Clicked += (s, e) => StartDate = startDate.AddMonths(1);
            grid.Children.Add(left, 0, 0);
            grid.Children.Add(new Label { Text = startDate.ToString("MMMM yyyy"), TextColor = TitleLabelTextColor, FontSize = TitleLabelFontSize, HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center }, 1, 6, 0, 1);
            grid.Children.Add(right, 6, 0);
            for (int c = 0; c < 7; c++)
                grid.Children.Add(new Label { Text = ((DayOfWeek)c).ToString().Substring(0, 2), TextColor = WeekdaysTextColor, BackgroundColor = WeekdaysBackgroundColor, FontSize = WeekdaysFontSize, HorizontalTextAlignment = TextAlignment.Center }, c, 1);
            // Only the month's own days get buttons, so the cells before the first and after the
            // last stay empty and the outside-month colours are never read; the real control fills
            // those cells with the neighbouring months' days. For example, a month starting on a
            // Wednesday gives offset 3: day 1 goes to column 3, row 2, and day 5 goes to (3+4)%7 =
            // 0, row 2+7/7 = 3.
            int offset = (int)startDate.DayOfWeek, days = DateTime.DaysInMonth(startDate.Year, startDate.Month);
            for (int d = 0; d < days; d++)
            {
                DateTime date = startDate.AddDays(d);
                bool selected = selectedDate.HasValue && selectedDate.Value.Date == date;
                bool disabled = (MinDate.HasValue && date < MinDate.Value.Date) || (MaxDate.HasValue && date > MaxDate.Value.Date);
                var day = new Button
                {
                    Text = (d + 1).ToString(), StyleId = "CalendarDay" + (d + 1), IsEnabled = !disabled,
                    TextColor = disabled ? DisabledTextColor : selected ? SelectedTextColor : DatesTextColor,
                    BackgroundColor = disabled ? DisabledBackgroundColor : DatesBackgroundColor,
                    BorderColor = selected ? SelectedBorderColor : BorderColor, BorderWidth = selected ? SelectedBorderWidth : BorderWidth,
                    FontSize = disabled ? DisabledFontSize : selected ? SelectedFontSize : DatesFontSize,
                };
                day.Clicked += (s, e) =>
                {
                    selectedDate = date;
                    Draw();
                    DateClicked?.Invoke(this, new DateTimeEventArgs { DateTime = date });
                };
                grid.Children.Add(day, (offset + d) % 7, 2 + (offset + d) / 7);
            }
            Content = grid;
        }
    }
}
