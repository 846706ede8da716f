using BriteNo.UtilityClasses;
using Xamarin.Forms;

namespace BriteNo.Views.GameTables
{
    /// <summary>
    /// A player's bet (or a pot) on the table: a chip image with the amount, hidden while the
    /// amount is 0. It rests at DefaultX/DefaultY from the cell's centre.
    /// </summary>
    public class CSTImageChip : StackLayout
    {
        readonly Label amount = new Label { TextColor = Color.White, FontSize = App.DefaultFontSize12, VerticalOptions = LayoutOptions.Center };
        double _PlayerChipValue, _DefaultX, _DefaultY;

        public CSTImageChip()
        {
            Orientation = StackOrientation.Horizontal;
            Spacing = 2;
            Children.Add(new Image { Source = "chip.png", WidthRequest = 18, HeightRequest = 18 });
            Children.Add(amount);
            IsVisible = false;
        }

        public double PlayerChipValue
        {
            get => _PlayerChipValue;
            set
            {
                _PlayerChipValue = value;
                amount.Text = ModCommon.ToKMB(value);
                IsVisible = value > 0;
            }
        }

        public double DefaultX { get => _DefaultX; set { _DefaultX = value; TranslationX = value; } }
        public double DefaultY { get => _DefaultY; set { _DefaultY = value; TranslationY = value; } }
    }
}
