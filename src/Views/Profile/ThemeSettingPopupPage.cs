/*
 * Builds one theme entry as a grid whose third row stacks a bound table picture under a fixed
 * selection overlay, with a bound name label in the row below. The three children take their
 * image, visibility and text from the binding context that reaches the returned grid.
 */
using Xamarin.Forms;
namespace BriteNo.Views.Profile
{
	public partial class ThemeSettingPopupPage : global::Rg.Plugins.Popup.Pages.PopupPage
	{
		static object LoadDataTemplate ()
		{
			// Rows are absolute heights (4, 40, 309, 65, 4), and columns split the width by star
			// weights totalling 100; at a width of 400 they come to 10, 300, 80 and 10. Rows 0, 1
			// and 4 get no children here, so they only add height.
			var parentView = new global::Xamarin.Forms.Grid () {RowDefinitions = { new global::Xamarin.Forms.RowDefinition () {Height = (global::Xamarin.Forms.GridLength)new global::Xamarin.Forms.GridLengthTypeConverter ().ConvertFromInvariantString ("4")}, new global::Xamarin.Forms.RowDefinition () {Height = (global::Xamarin.Forms.GridLength)new global::Xamarin.Forms.GridLengthTypeConverter ().ConvertFromInvariantString ("40")}, new global::Xamarin.Forms.RowDefinition () {Height = (global::Xamarin.Forms.GridLength)new global::Xamarin.Forms.GridLengthTypeConverter ().ConvertFromInvariantString ("309")}, new global::Xamarin.Forms.RowDefinition () {Height = (global::Xamarin.Forms.GridLength)new global::Xamarin.Forms.GridLengthTypeConverter ().ConvertFromInvariantString ("65")}, new global::Xamarin.Forms.RowDefinition () {Height = (global::Xamarin.Forms.GridLength)new global::Xamarin.Forms.GridLengthTypeConverter ().ConvertFromInvariantString ("4")}}, ColumnDefinitions = { new global::Xamarin.Forms.ColumnDefinition () {Width = (global::Xamarin.Forms.GridLength)new global::Xamarin.Forms.GridLengthTypeConverter ().ConvertFromInvariantString ("2.5*")}, new global::Xamarin.Forms.ColumnDefinition () {Width = (global::Xamarin.Forms.GridLength)new global::Xamarin.Forms.GridLengthTypeConverter ().ConvertFromInvariantString ("75*")}, new global::Xamarin.Forms.ColumnDefinition () {Width = (global::Xamarin.Forms.GridLength)new global::Xamarin.Forms.GridLengthTypeConverter ().ConvertFromInvariantString ("20*")}, new global::Xamarin.Forms.ColumnDefinition () {Width = (global::Xamarin.Forms.GridLength)new global::Xamarin.Forms.GridLengthTypeConverter ().ConvertFromInvariantString ("2.5*")}}};

			// HeightRequest matches the 309-unit row, and the 10-unit margin insets the picture
			// within its cell.
			var tableImage = new global::Xamarin.Forms.Image { HeightRequest = 309d, VerticalOptions = global::Xamarin.Forms.LayoutOptions.Start, HorizontalOptions = global::Xamarin.Forms.LayoutOptions.Center, Aspect = global::Xamarin.Forms.Aspect.AspectFit, Margin = new global::Xamarin.Forms.Thickness (10)};
			// The binding names no source, so TableImage is resolved against whatever binding
			// context the grid inherits.
			tableImage.SetBinding (global::Xamarin.Forms.Image.SourceProperty, "TableImage");
			global::Xamarin.Forms.Grid.SetRow (tableImage, 2);
			global::Xamarin.Forms.Grid.SetColumn (tableImage, 1);
			global::Xamarin.Forms.Grid.SetColumnSpan (tableImage, 2);
			parentView.Children.Add (tableImage);

			// This is added after tableImage in the same cell, so it draws on top of it, and
			// unlike tableImage it has no margin.
			var selectedImage = new global::Xamarin.Forms.Image { Source = (global::Xamarin.Forms.ImageSource)new global::Xamarin.Forms.ImageSourceConverter ().ConvertFromInvariantString ("SelectedTableTheme"), HeightRequest = 309d, VerticalOptions = global::Xamarin.Forms.LayoutOptions.Start, HorizontalOptions = global::Xamarin.Forms.LayoutOptions.Center, Aspect = global::Xamarin.Forms.Aspect.AspectFit};
			global::Xamarin.Forms.Grid.SetRow (selectedImage, 2);
			global::Xamarin.Forms.Grid.SetColumn (selectedImage, 1);
			global::Xamarin.Forms.Grid.SetColumnSpan (selectedImage, 2);
			// The overlay shows only while ImageOpacity2 is true, which marks the entry as the
			// selected one.
			selectedImage.SetBinding (global::Xamarin.Forms.VisualElement.IsVisibleProperty, "ImageOpacity2");
			parentView.Children.Add (selectedImage);

			// The colour components scale to about RGB 247, 198, 57, and the font size is read
			// once, when the label is built.
			var nameLabel = new global::Xamarin.Forms.Label { HorizontalOptions = global::Xamarin.Forms.LayoutOptions.CenterAndExpand, VerticalOptions = global::Xamarin.Forms.LayoutOptions.Start, TextColor = new global::Xamarin.Forms.Color (0.9686274528503418, 0.7764706015586853, 0.2235294133424759, 1.0), FontAttributes = (global::Xamarin.Forms.FontAttributes)new global::Xamarin.Forms.FontAttributesConverter ().ConvertFromInvariantString ("Bold"), FontSize = App.DefaultFontSize13};
			global::Xamarin.Forms.Grid.SetRow (nameLabel, 3);
			global::Xamarin.Forms.Grid.SetColumn (nameLabel, 1);
			// Spanning columns 1 and 2 centres the name over 95 of the 100 star units, the same
			// span as the images.
			global::Xamarin.Forms.Grid.SetColumnSpan (nameLabel, 2);
			nameLabel.SetBinding (global::Xamarin.Forms.Label.TextProperty, "TableDisplayName");
			parentView.Children.Add (nameLabel);

			return parentView;
		}
	}
}
