/*
 * Lays out one row as a two-row grid with five star-sized columns. Each value is bound by path to
 * the cell's BindingContext, and converters turn the colour code and game id into a text colour
 * and an icon. A shared background image is placed first. The last column stacks a seat progress
 * bar under a "taken/max" label, both covering the full height of the row.
 */
using BriteNo.UtilityClasses;
using Xamarin.Forms;

namespace BriteNo.NativeControls
{
    /// <summary>
    /// One cash table of the game lobby (a ModelLobbyData), in the list and as a tile of the grid view:
    /// its name in the table's colour, game, lock when it asks a password, blinds, buy-in range and
    /// seats taken.
    /// </summary>
    public class LobbyNativeViewCell : ViewCell
    {
        public LobbyNativeViewCell()
        {
            var grid = new Grid { RowSpacing = 0, ColumnSpacing = 2, Padding = new Thickness(10, 4), Margin = new Thickness(2, 4) };
            // Star widths 37:14:27:20:18 add up to 116, so the name column gets about 32% of the
            // row width.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(37, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(14, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(27, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(18, GridUnitType.Star) });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var background = new Image { Aspect = Aspect.Fill, Source = AnimationCLS.newrowbg };
            // Spans all five columns and both rows. Because it is added first, every later child
            // is drawn on top of it.
            grid.Children.Add(background, 0, 5, 0, 2);

            var name = new Label { FontSize = App.DefaultFontSize14, LineBreakMode = LineBreakMode.TailTruncation, VerticalOptions = LayoutOptions.Center };
            name.SetBinding(Label.TextProperty, "TableName");
            // The text colour is derived from ColorCode by GameLobbyColorConverter rather than
            // fixed.
            name.SetBinding(Label.TextColorProperty, new Binding("ColorCode", converter: new GameLobbyColorConverter()));
            grid.Children.Add(name, 0, 0);

            var info = new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 5 };
            var game = new Label { FontSize = App.DefaultFontSize12, TextColor = Color.FromHex("#9DB7D7") };
            game.SetBinding(Label.TextProperty, "ShowGameType");
            info.Children.Add(game);
            var locked = new Image { Source = "LobbyPrivateTable", WidthRequest = 14, HeightRequest = 14 };
            // The lock icon is visible only while IsPassword is true.
            locked.SetBinding(VisualElement.IsVisibleProperty, "IsPassword");
            info.Children.Add(locked);
            grid.Children.Add(info, 0, 1);

            var gameType = new Image { HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, WidthRequest = 30, HeightRequest = 30 };
            gameType.SetBinding(Image.SourceProperty, new Binding("GameID", converter: new GameIDToGameTypeIconConverter()));
            // The game icon fills column 1 across both rows. Its image comes from GameID through
            // GameIDToGameTypeIconConverter.
            grid.Children.Add(gameType, 1, 2, 0, 2);

            // Blinds and buy-in range each fill their own column across both rows, styled by the
            // shared ValueLabel helper.
            grid.Children.Add(ValueLabel("Blinds"), 2, 3, 0, 2);
            grid.Children.Add(ValueLabel("MinMax"), 3, 4, 0, 2);

            var seats = new NativeProgressbar { VerticalOptions = LayoutOptions.End, ProgressColor = Color.FromHex("#61FF00") };
            // Each binding calls UpdateProgress. For example, AvlPlayers 3 with Maxplayers 6 gives
            // Progress 0.5, and Maxplayers 0 gives 0 instead of dividing by zero.
            seats.SetBinding(NativeProgressbar.MaxValueProperty, "Maxplayers");
            seats.SetBinding(NativeProgressbar.ProgressValueProperty, "AvlPlayers");
            grid.Children.Add(seats, 4, 5, 0, 2);
            var players = new Label();
            // The label shares the bar's cell. Its text comes from TotalPlayers and Maxplayers,
            // for example "4/6", while the bar is filled from AvlPlayers.
            players.SetBinding(Label.TextProperty, new MultiBinding { Bindings = { new Binding("TotalPlayers"), new Binding("Maxplayers") }, StringFormat = "{0}/{1}" });
            // Uses a dynamic resource, so the style is looked up by key and followed if the
            // resource is replaced.
            players.SetDynamicResource(VisualElement.StyleProperty, "LobbyTableStatuslabelStyle");
            grid.Children.Add(players, 4, 5, 0, 2);

            View = grid;
        }

        static Label ValueLabel(string path)
        {
            // Shared look for the centred white value labels; only the binding path differs
            // between them.
            var label = new Label { FontFamily = "RobotoRegular", FontSize = App.DefaultFontSize13, TextColor = Color.White, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center };
            label.SetBinding(Label.TextProperty, path);
            return label;
        }
    }
}
