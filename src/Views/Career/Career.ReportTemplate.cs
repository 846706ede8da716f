/*
 * Builds, in code, a list cell showing one grid row of four equal columns: start date, session id,
 * hand count and balance, each bound to a property of the cell's data item. A shared helper
 * creates centered labels placed in a given column. Converters are looked up by key, first through
 * parentValues in order, then in the application resources. A missing key throws, so both
 * converter keys must be resolvable before this method runs.
 */
using System.Collections.Generic;
using BriteNo.NativeControls;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace BriteNo.Views.Career
{
	public partial class Career : ContentPage
	{
		private sealed partial class vz
		{
			internal object LoadDataTemplate()
			{
				var cell = new NativeViewCell();
				// Gives each cell its own name scope.
				NameScope.SetNameScope(cell, new NameScope());

				var grid = new Grid
				{
					RowSpacing = 0d,
					ColumnSpacing = 0d,
					Padding = new Thickness(0d)
				};
				// Four star widths of 25 each split the width evenly, a quarter per column.
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(25, GridUnitType.Star) });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(25, GridUnitType.Star) });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(25, GridUnitType.Star) });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(25, GridUnitType.Star) });
				var row = new RowDefinition();
				// The single row has a fixed height of 88 units.
				row.SetValue(BiDi.RowHeightProperty, new GridLength(88));
				grid.RowDefinitions.Add(row);

				var startDateLabel = CreateCellLabel(0, App.DefaultFontSize12);
				// The "Date" parameter is passed to the ReportDateAndTime converter along with
				// StartDate.
				startDateLabel.SetBinding(Label.TextProperty, new Binding("StartDate",
					converter: (IValueConverter)FindResource("ReportDateAndTime"),
					converterParameter: "Date"));
				startDateLabel.TextColor = Color.White;
				grid.Children.Add(startDateLabel);

				var sessionLabel = CreateCellLabel(1, App.DefaultFontSize12);
				sessionLabel.SetBinding(Label.TextProperty, new Binding("Sessionid"));
				sessionLabel.TextColor = Color.White;
				grid.Children.Add(sessionLabel);

				var handsLabel = CreateCellLabel(2, App.DefaultFontSize14);
				handsLabel.SetBinding(Label.TextProperty, new Binding("HandsCount"));
				handsLabel.TextColor = Color.White;
				grid.Children.Add(handsLabel);

				var balanceLabel = CreateCellLabel(3, App.DefaultFontSize12);
				// "{0:n0}" adds group separators and no decimals, so 12345.6 shows as "12,346" in
				// an en-US culture.
				balanceLabel.SetBinding(Label.TextProperty, new Binding("Balance", stringFormat: "{0:n0}"));
				// Only this label takes its color from a converter on Balance instead of fixed
				// white.
				balanceLabel.SetBinding(Label.TextColorProperty, new Binding("Balance",
					converter: (IValueConverter)FindResource("ReportChipsColor")));
				grid.Children.Add(balanceLabel);

				cell.View = grid;
				return cell;
			}

			private static Label CreateCellLabel(int column, double fontSize)
			{
				var label = new Label
				{
					HorizontalTextAlignment = TextAlignment.Center,
					VerticalTextAlignment = TextAlignment.Center,
					FontSize = fontSize
				};
				Grid.SetRow(label, 0);
				Grid.SetColumn(label, column);
				return label;
			}

			private object FindResource(string key)
			{
				// The first match wins. Element resources are checked before plain dictionaries of
				// the same parent, and any parent before the application.
				if (parentValues != null)
				{
					foreach (var parent in parentValues)
					{
						if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out var value))
							return value;
						if (parent is ResourceDictionary dictionary && dictionary.TryGetValue(key, out var dictionaryValue))
							return dictionaryValue;
					}
				}
				if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out var appValue))
					return appValue;
				throw new KeyNotFoundException($"StaticResource not found for key {key}");
			}
		}
	}
}
