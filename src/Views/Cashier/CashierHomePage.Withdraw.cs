/*
 * Clears the cashier withdraw form after its confirmation popup closes, and builds the list cell
 * that shows a row of three currency values. The reset puts placeholder text back into the view
 * model's bank and account fields, hides the message and loader, and turns saved-bank editing back
 * on. The cell is a one-row grid with three labels bound to Points, CreditEarn and
 * PointsperRewardCredit on each row's binding context, each formatted through the currency
 * converter resource.
 */
using System;
using System.Threading.Tasks;
using BriteNo.UtilityClasses;
using Xamarin.Forms;

namespace BriteNo.Views.Cashier {
	public partial class CashierHomePage : ContentPage {
		/// <summary>
		/// Any exception thrown by a property setter is logged and swallowed, so callers never see
		/// a failure and the fields after the failing one stay as they were.
		/// </summary>
		private async Task WithdrawConfirmation_PopupClose ()
		{
			try {
				vm.WithdrawAmount = "";
				vm.Password = "";
				// These get placeholder text rather than an empty string, so the bank and account
				// fields show hint values again.
				vm.SavedBankName = "Select Bank";
				vm.SavedAccountNumber = "***************";
				vm.WithdrawAcctNo = "";
				vm.WithdrawIFSCCode = "";
				vm.WithdrawMsg = "";
				vm.IsShowWithdrawMsg = false;
				vm.IsShowLoadrPage = false;
				vm.IsShowSavedBankEdit = true;
				vm.CashWExplblRowHeight = GridLength.Auto;
			} catch (Exception ex) {
				ModCommon.TraceLog ("Error Cashier-WithdrawConfirmation_PopupClose " + ex.Message.ToString ());
			}
		}

		private IValueConverter GetCurrencyConverter ()
		{
			object converter;
			// A "CurrencyConverter" resource on the page wins; otherwise the application resource
			// is used, and a missing key there is not caught here.
			if (Resources != null && Resources.TryGetValue ("CurrencyConverter", out converter))
				return (IValueConverter)converter;
			return (IValueConverter)Application.Current.Resources ["CurrencyConverter"];
		}

		private object LoadDataTemplate ()
		{
			Grid grid1 = new Grid ();
			grid1.ColumnSpacing = 0;
			grid1.RowSpacing = 0;
			grid1.Padding = new Thickness (0);
			// The star weights add up to 100, so the three columns split the width into near-equal
			// thirds, with the middle one slightly wider.
			grid1.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (33.33, GridUnitType.Star) });
			grid1.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (33.34, GridUnitType.Star) });
			grid1.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (33.33, GridUnitType.Star) });
			RowDefinition rowDefinition = new RowDefinition ();
			// The single row gets a fixed height of 130 through BiDi.RowHeightProperty rather than
			// through the row's own Height.
			rowDefinition.SetValue (BiDi.RowHeightProperty, new GridLength (130));
			grid1.RowDefinitions.Add (rowDefinition);

			Label label1 = new Label ();
			Grid.SetRow (label1, 0);
			Grid.SetColumn (label1, 0);
			label1.FontSize = App.DefaultFontSize12;
			label1.TextColor = Color.White;
			// The two points columns pass "WithoutSymbol" to the converter, while the credit
			// column passes no parameter.
			label1.SetBinding (Label.TextProperty, new Binding ("Points", converter: GetCurrencyConverter (), converterParameter: "WithoutSymbol"));
			label1.VerticalOptions = LayoutOptions.Center;
			label1.HorizontalOptions = LayoutOptions.StartAndExpand;
			label1.SetValue (BiDi.MarginProperty, new Thickness (20, 0, 0, 0));
			grid1.Children.Add (label1);

			Label label2 = new Label ();
			Grid.SetRow (label2, 0);
			Grid.SetColumn (label2, 1);
			label2.FontSize = App.DefaultFontSize12;
			label2.TextColor = Color.White;
			label2.SetBinding (Label.TextProperty, new Binding ("CreditEarn", converter: GetCurrencyConverter ()));
			label2.VerticalOptions = LayoutOptions.Center;
			label2.HorizontalOptions = LayoutOptions.StartAndExpand;
			label2.SetValue (BiDi.MarginProperty, new Thickness (10, 0, 0, 0));
			grid1.Children.Add (label2);

			Label label3 = new Label ();
			Grid.SetRow (label3, 0);
			Grid.SetColumn (label3, 2);
			label3.FontSize = App.DefaultFontSize12;
			label3.TextColor = Color.White;
			label3.SetBinding (Label.TextProperty, new Binding ("PointsperRewardCredit", converter: GetCurrencyConverter (), converterParameter: "WithoutSymbol"));
			label3.VerticalOptions = LayoutOptions.Center;
			label3.HorizontalOptions = LayoutOptions.StartAndExpand;
			label3.SetValue (BiDi.MarginProperty, new Thickness (10, 0, 0, 0));
			grid1.Children.Add (label3);

			// Wraps the grid so it can serve as a list row.
			ViewCell viewCell = new ViewCell ();
			viewCell.View = grid1;
			return viewCell;
		}
	}
}
