using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using System.Resources;

using Newtonsoft.Json;

using BriteNo.PCL;
using BriteNo.PCL.Model;

using BriteNo.MasterPage;
using BriteNo.UtilityClasses;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;

namespace BriteNo.Views.Cashier
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CashierHomePage : Xamarin.Forms.ContentPage
    {
		/// <summary>
		/// Constructors. 
		/// </summary>
		public CashierHomePage ()
        {
            try
            {				
			
				InitializeComponent();
                // Binds the page title to a "Title" property on whatever BindingContext is set
                // later.
                this.SetBinding(TitleProperty, new Binding("Title"));
            }
            catch (Exception ex)
            {
            }
        }

		/// <summary>
		/// Builds one row of the transaction list.
		/// </summary>
		private object LoadTransactionTemplate()
		{
			// One star-sized row; the 20/20/35 star columns share the width left after the fixed
			// 60-unit date column.
			var grid = new Grid
			{
				Margin = new Thickness(2),
				ColumnDefinitions =
				{
					new ColumnDefinition { Width = new GridLength(20, GridUnitType.Star) },
					new ColumnDefinition { Width = new GridLength(20, GridUnitType.Star) },
					new ColumnDefinition { Width = new GridLength(60) },
					new ColumnDefinition { Width = new GridLength(35, GridUnitType.Star) }
				},
				RowDefinitions =
				{
					new RowDefinition { Height = new GridLength(55, GridUnitType.Star) }
				}
			};

			// Binding paths are case-sensitive and must match the row model's property names
			// exactly.
			var typeLabel = new Label
			{
				FontSize = 11,
				TextColor = Color.White,
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand
			};
			Grid.SetColumn(typeLabel, 0);
			typeLabel.SetBinding(Label.TextProperty, new Binding("TYPE"));
			grid.Children.Add(typeLabel);

			var amountLabel = new Label
			{
				TextColor = Color.White,
				FontSize = 11,
				HorizontalOptions = LayoutOptions.StartAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand
			};
			Grid.SetRow(amountLabel, 0);
			Grid.SetColumn(amountLabel, 1);
			amountLabel.SetBinding(Label.TextProperty, new Binding("Amount", converter: FindConverter("CurrencyConverter")));
			grid.Children.Add(amountLabel);

			var dateLabel = new Label
			{
				FontSize = 10,
				TextColor = Color.White,
				VerticalOptions = LayoutOptions.CenterAndExpand
			};
			Grid.SetColumn(dateLabel, 2);
			// The converter runs before stringFormat, so the format receives the converter's
			// output; the escaped colon keeps the time separator literal.
			dateLabel.SetBinding(Label.TextProperty, new Binding("DATE", converter: FindConverter("utcdateTimeToDateConverter"), stringFormat: "{0:MMM dd, yyyy - hh\\:mm tt}"));
			grid.Children.Add(dateLabel);

			var referenceLabel = new Label
			{
				FontSize = 10,
				TextColor = Color.White,
				MaxLines = 3,
				HorizontalOptions = LayoutOptions.StartAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand
			};
			Grid.SetColumn(referenceLabel, 3);
			referenceLabel.SetBinding(Label.TextProperty, new Binding("REFERENCE"));
			grid.Children.Add(referenceLabel);

			var separator = new BoxView
			{
				HeightRequest = 1,
				Opacity = 0.7,
				BackgroundColor = Color.DarkSlateGray,
				VerticalOptions = LayoutOptions.End
			};
			// The divider sits in the same row as the labels, so spanning all four columns with
			// End alignment draws it along the row's bottom edge.
			Grid.SetColumnSpan(separator, 4);
			grid.Children.Add(separator);

			return grid;
		}

		/// <summary>
		/// Page resources are checked first, then application resources, so a page-level key
		/// shadows an app-wide one. Returns null when the key is missing or the resource is not a
		/// converter, and the binding then shows the raw value.
		/// </summary>
		private IValueConverter FindConverter(string key)
		{
			object value;
			if (Resources != null && Resources.TryGetValue(key, out value))
				return value as IValueConverter;
			if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
				return value as IValueConverter;
			return null;
		}

    }
}
