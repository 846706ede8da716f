/*
 * Supplies the data-template loaders for the theme settings page's three lists and builds one
 * card-deck cell's view in code. Each loader holds a parentValues array and the root page, but its
 * LoadDataTemplate uses neither. The table-item loader forwards to the page's static
 * LoadDataTemplate, and the two card loaders forward to the static builders for face and back
 * cells. Each call therefore returns a fresh view with no binding context, which the list then
 * binds to its item.
 */
using Xamarin.Forms;

namespace BriteNo.Views.Profile
{
    public partial class ThemeSettingPopupPage
    {
        /// <summary>The loaders InitializeComponent gives the three theme lists' templates (XamlC style).</summary>
        sealed class TableItemTemplateLoader
        {
            internal object[] parentValues;
            internal ThemeSettingPopupPage root;
            internal object LoadDataTemplate() => ThemeSettingPopupPage.LoadDataTemplate();
        }

        sealed class FaceCardTemplateLoader
        {
            internal object[] parentValues;
            internal ThemeSettingPopupPage root;
            internal object LoadDataTemplate() => CreateFaceCardItemView();
        }

        sealed class BackCardTemplateLoader
        {
            internal object[] parentValues;
            internal ThemeSettingPopupPage root;
            internal object LoadDataTemplate() => CreateBackcardItemView();
        }

        /// <summary>One card deck cell: the deck's preview under the selection frame, its name below.</summary>
        static View CreateFaceCardItemView()
        {
            // Three rows, 214 units tall in all, sit over one star column that fills the cell's
            // width: a 4-unit spacer, a 145-unit row for the picture and a 65-unit row for the
            // name.
            var grid = new Grid
            {
                RowDefinitions = { new RowDefinition { Height = new GridLength(4) }, new RowDefinition { Height = new GridLength(145) }, new RowDefinition { Height = new GridLength(65) } },
                ColumnDefinitions = { new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) } }
            };
            var cardImage = new Image { VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.Center, Aspect = Aspect.AspectFit, HeightRequest = 120d };
            cardImage.SetBinding(Image.SourceProperty, "CardImage");
            Grid.SetRow(cardImage, 1);
            grid.Children.Add(cardImage);
            // This image shares the card picture's row and is added after it, so it is drawn over
            // the picture. At 145 units against the picture's 120 it frames the card, and it shows
            // only while the item's ImageOpacity2 is true.
            var selectedImage = new Image { Source = "SelectedBackcard", VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.Center, Aspect = Aspect.AspectFit, HeightRequest = 145d };
            selectedImage.SetBinding(VisualElement.IsVisibleProperty, "ImageOpacity2");
            Grid.SetRow(selectedImage, 1);
            grid.Children.Add(selectedImage);
            // The name sits at the top of the bottom row, centred across the width, with its text
            // bound to the item's CardDisplayName.
            var nameLabel = new Label { HorizontalOptions = LayoutOptions.CenterAndExpand, VerticalOptions = LayoutOptions.Start, TextColor = Color.FromHex("#F7C639"), FontAttributes = FontAttributes.Bold, FontSize = App.DefaultFontSize13 };
            nameLabel.SetBinding(Label.TextProperty, "CardDisplayName");
            Grid.SetRow(nameLabel, 2);
            grid.Children.Add(nameLabel);
            return grid;
        }
    }
}
