/*
 * Builds the visual row used for each tournament entry in the lobby list, entirely in code.
 * LoadDataTemplate creates a fresh RippleViewCell with its own name scope, lays out a five-column,
 * three-row grid, and binds its labels and images to properties of the row item. Some images bind
 * to fixed AnimationCLS sources, while text, colour and visibility come from item properties such
 * as TourName, Status and IsSTT. Converters are resolved by key through FindConverter, which
 * checks the elements in parentValues first and then the application resources, so those resources
 * must exist before a cell is built.
 */
namespace BriteNo.Views.Lobby {
    using Xamarin.Forms;
    using Xamarin.Forms.Internals;
    using BriteNo.NativeControls;
    using BriteNo.UtilityClasses;

    public partial class NewTourneyLobby : ContentPage, System.IDisposable {
        private sealed partial class TourneyRowTemplate {
            /// <summary>
            /// Each call returns a new, independent cell, so nothing here is shared between rows
            /// except the converter instances and the static image sources. The name scope is
            /// attached before any child is registered so that names like lblBuyInPts resolve
            /// within this cell only.
            /// </summary>
            internal object LoadDataTemplate() {
                var cell = new RippleViewCell();
                INameScope nameScope = new NameScope();
                NameScope.SetNameScope(cell, nameScope);

                var grid = new Grid { RowSpacing = 1, ColumnSpacing = 0 };
                grid.SetValue(BiDi.MarginProperty, new Thickness(4, 8, 4, 8));
                // The star weights 7, 38, 9, 36 and 10 add up to 100, so each acts as a percentage
                // of the row width; on a 400-unit-wide row, for example, this column gets 28 units
                // and the next one 152.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(7, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(38, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(9, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(36, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(10, GridUnitType.Star) });
                // Row heights are absolute, not star, so the row is always 110 + 88 + 87 = 285
                // units tall whatever the list width.
                grid.RowDefinitions.Add(CreateRow(110));
                grid.RowDefinitions.Add(CreateRow(88));
                grid.RowDefinitions.Add(CreateRow(87));

                var background = new Image {
                    Aspect = Aspect.Fill,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                Grid.SetColumn(background, 0);
                Grid.SetRow(background, 0);
                // Binding to "." with an explicit source makes the image show the AnimationCLS
                // object itself, ignoring the row item; the same pattern is used for the cup, user
                // and badge images.
                background.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.Tourneyrowbg));
                // Spanning all three rows and all five columns, and being added first, puts the
                // background behind every later child.
                Grid.SetRowSpan(background, 3);
                Grid.SetColumnSpan(background, 5);
                grid.Children.Add(background);

                var nameLabel = new Label {
                    FontSize = App.DefaultFontSize14,
                    LineBreakMode = LineBreakMode.TailTruncation,
                    VerticalOptions = LayoutOptions.Center
                };
                nameLabel.SetBinding(Label.TextProperty, "TourName");
                // The text colour comes from the item's ColorCode run through the TourneyNameColor
                // converter, so a missing resource under that key fails here when the cell is
                // built.
                nameLabel.SetBinding(Label.TextColorProperty, new Binding("ColorCode", converter: FindConverter("TourneyNameColor")));
                Grid.SetRow(nameLabel, 0);
                Grid.SetColumn(nameLabel, 0);
                Grid.SetColumnSpan(nameLabel, 2);
                nameLabel.SetValue(BiDi.MarginProperty, new Thickness(30, 10, 0, 0));
                grid.Children.Add(nameLabel);

                // Children are shown left to right in the order they are added below, so
                // reordering the Add calls reorders the badges on screen.
                var badges = new StackLayout { Orientation = StackOrientation.Horizontal };
                Grid.SetRow(badges, 1);
                Grid.SetColumn(badges, 0);
                Grid.SetColumnSpan(badges, 2);
                badges.SetValue(BiDi.MarginProperty, new Thickness(45, 0, 0, 0));

                // The negative left and top margins pull each badge over its neighbour and upward;
                // the later badges keep only the negative top.
                badges.Children.Add(CreateBadge(AnimationCLS.Image_SNG, "IsSTT", 130, 43, new Thickness(-10, -10, 0, 10)));

                // This image is built inline rather than with CreateBadge because its source comes
                // from the item's ShowGameType property instead of a fixed image, and it has no
                // visibility binding.
                var gameTypeImage = new Image {
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Center
                };
                gameTypeImage.SetBinding(Image.SourceProperty, "ShowGameType");
                gameTypeImage.SetValue(BiDi.WidthProperty, 130d);
                gameTypeImage.SetValue(BiDi.HeightProperty, 43d);
                gameTypeImage.SetValue(BiDi.MarginProperty, new Thickness(-10, -10, 0, 10));
                badges.Children.Add(gameTypeImage);

                badges.Children.Add(CreateBadge(AnimationCLS.Image_LateReg, "IsLateReg", 36, 36, new Thickness(-10, -10, 0, 10)));
                badges.Children.Add(CreateBadge(AnimationCLS.Image_Private, "IsPassword", 36, 36, new Thickness(0, -10, 0, 10)));
                badges.Children.Add(CreateBadge(AnimationCLS.Image_Turbo, "IsTourbo", 36, 36, new Thickness(0, -10, 0, 10)));
                badges.Children.Add(CreateBadge(AnimationCLS.Image_Fast, "IsFast", 36, 36, new Thickness(0, -10, 0, 10)));
                badges.Children.Add(CreateBadge(AnimationCLS.Image_Reentry, "IsReEntry", 36, 36, new Thickness(0, -10, 0, 10)));
                badges.Children.Add(CreateBadge(AnimationCLS.Image_Bounty, "IsBounty", 36, 36, new Thickness(0, -10, 0, 10)));
                badges.Children.Add(CreateBadge(AnimationCLS.Image_DoubleUp, "IsDoubleUp", 36, 36, new Thickness(0, -10, 0, 10)));
                grid.Children.Add(badges);

                var cupImage = new Image {
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetColumn(cupImage, 2);
                Grid.SetRow(cupImage, 0);
                cupImage.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.Image_Cup));
                cupImage.SetValue(BiDi.HeightProperty, 50d);
                cupImage.SetValue(BiDi.WidthProperty, 50d);
                cupImage.SetValue(BiDi.MarginProperty, new Thickness(35, 0, 0, 0));
                grid.Children.Add(cupImage);

                var winningLabel = new Label {
                    FontSize = App.DefaultFontSize11,
                    TextColor = Color.White,
                    HorizontalTextAlignment = TextAlignment.Start,
                    VerticalTextAlignment = TextAlignment.Center
                };
                Grid.SetColumn(winningLabel, 3);
                Grid.SetColumnSpan(winningLabel, 2);
                Grid.SetRow(winningLabel, 0);
                // The WinningAmt value is formatted by the CurrencyConverter resource, with "JC"
                // passed as the converter parameter.
                winningLabel.SetBinding(Label.TextProperty, new Binding("WinningAmt", converter: FindConverter("CurrencyConverter"), converterParameter: "JC"));
                winningLabel.SetValue(BiDi.MarginProperty, new Thickness(5, 0, 0, 0));
                grid.Children.Add(winningLabel);

                var buyInLabel = new Label {
                    FontSize = App.DefaultFontSize11,
                    TextColor = new Color(0.9529411792755127, 0.9529411792755127, 0, 1),
                    HorizontalTextAlignment = TextAlignment.Start,
                    VerticalTextAlignment = TextAlignment.Center
                };
                // Registering the label lets code holding this cell look it up by name; StyleId is
                // filled in only when it is still unset, so an existing value is kept.
                nameScope.RegisterName("lblBuyInPts", buyInLabel);
                if (buyInLabel.StyleId == null) buyInLabel.StyleId = "lblBuyInPts";
                Grid.SetColumn(buyInLabel, 3);
                Grid.SetRow(buyInLabel, 1);
                Grid.SetColumnSpan(buyInLabel, 2);
                buyInLabel.SetBinding(Label.TextProperty, "BuyInPts");
                buyInLabel.SetValue(BiDi.MarginProperty, new Thickness(5, 0, 0, 18));
                grid.Children.Add(buyInLabel);

                var userImage = new Image {
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetColumn(userImage, 0);
                Grid.SetRow(userImage, 2);
                userImage.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.Image_User));
                userImage.SetValue(BiDi.WidthProperty, 45d);
                userImage.SetValue(BiDi.HeightProperty, 47d);
                userImage.SetValue(BiDi.MarginProperty, new Thickness(30, 0, 0, 10));
                grid.Children.Add(userImage);

                var playersLabel = new Label {
                    FontSize = App.DefaultFontSize11,
                    TextColor = Color.White,
                    HorizontalTextAlignment = TextAlignment.Start,
                    VerticalTextAlignment = TextAlignment.Center
                };
                Grid.SetColumn(playersLabel, 1);
                Grid.SetRow(playersLabel, 2);
                playersLabel.SetBinding(Label.TextProperty, "Players");
                playersLabel.SetValue(BiDi.MarginProperty, new Thickness(13, 0, 0, 10));
                grid.Children.Add(playersLabel);

                // The start-time label and the status label below occupy the same cell (row 2,
                // columns 3 to 4).
                var startTimeLabel = new Label {
                    FontSize = App.DefaultFontSize11,
                    TextColor = new Color(0.32156863808631897, 0.6352941393852234, 0.95686274766922, 1),
                    HorizontalTextAlignment = TextAlignment.Start,
                    VerticalTextAlignment = TextAlignment.Center,
                    LineBreakMode = LineBreakMode.NoWrap,
                    Margin = new Thickness(1, 0, 0, 7)
                };
                Grid.SetColumn(startTimeLabel, 3);
                Grid.SetColumnSpan(startTimeLabel, 2);
                Grid.SetRow(startTimeLabel, 2);
                startTimeLabel.SetBinding(Label.TextProperty, new Binding("StartAndTime", converter: FindConverter("UTCTimeConverter")));
                // Which of the two shows is decided by IsSTT: the status label binds to it
                // directly, and this label passes it through the StartTimeVisibility converter.
                startTimeLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsSTT", converter: FindConverter("StartTimeVisibility")));
                grid.Children.Add(startTimeLabel);

                var statusLabel = new Label {
                    FontSize = App.DefaultFontSize11,
                    TextColor = new Color(0.32156863808631897, 0.6352941393852234, 0.95686274766922, 1),
                    HorizontalTextAlignment = TextAlignment.Start,
                    VerticalTextAlignment = TextAlignment.Center,
                    LineBreakMode = LineBreakMode.NoWrap,
                    Margin = new Thickness(1, 0, 0, 7)
                };
                Grid.SetColumn(statusLabel, 3);
                Grid.SetColumnSpan(statusLabel, 2);
                Grid.SetRow(statusLabel, 2);
                statusLabel.SetBinding(Label.TextProperty, new Binding("Status", converter: FindConverter("ObjSpanishTextConverter")));
                statusLabel.SetBinding(VisualElement.IsVisibleProperty, "IsSTT");
                grid.Children.Add(statusLabel);

                var statusImage = new Image {
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetColumn(statusImage, 4);
                Grid.SetRow(statusImage, 2);
                // The image source is the item's Status value passed through the
                // InverseBoolConverter resource.
                statusImage.SetBinding(Image.SourceProperty, new Binding("Status", converter: FindConverter("InverseBoolConverter")));
                statusImage.SetValue(BiDi.HeightProperty, 60d);
                statusImage.SetValue(BiDi.WidthProperty, 60d);
                statusImage.SetValue(BiDi.MarginProperty, new Thickness(10, 0, 10, 10));
                grid.Children.Add(statusImage);

                // The grid becomes the cell's only view; the returned object is the cell, not the
                // grid.
                cell.View = grid;
                return cell;
            }

            /// <summary>
            /// Wraps a fixed height in a RowDefinition; GridLength built from a number alone is
            /// absolute, so passing 110 gives a row of exactly 110 units.
            /// </summary>
            private static RowDefinition CreateRow(double height) {
                var row = new RowDefinition();
                row.SetValue(BiDi.RowHeightProperty, new GridLength(height));
                return row;
            }

            /// <summary>
            /// Makes a fixed-size badge whose picture is the given static source and whose
            /// visibility follows the named boolean path on the row item; for example, the
            /// IsLateReg badge is 36 by 36 and shows only when that property is true.
            /// </summary>
            private static Image CreateBadge(ImageSource source, string visibilityPath, double width, double height, Thickness margin) {
                var badge = new Image {
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Center
                };
                badge.SetBinding(Image.SourceProperty, new Binding(".", source: source));
                badge.SetValue(BiDi.WidthProperty, width);
                badge.SetValue(BiDi.HeightProperty, height);
                badge.SetValue(BiDi.MarginProperty, margin);
                badge.SetBinding(VisualElement.IsVisibleProperty, visibilityPath);
                return badge;
            }

            /// <summary>
            /// Looks a converter up by resource key, walking parentValues and taking the first
            /// VisualElement whose Resources contain the key. Elements that are not VisualElements
            /// are skipped.
            /// </summary>
            private IValueConverter FindConverter(string key) {
                foreach (var parent in parentValues) {
                    if (parent is VisualElement element && element.Resources.TryGetValue(key, out var value))
                        return (IValueConverter)value;
                }
                // If no parent holds the key, the application-wide dictionary is read with its
                // indexer instead of TryGetValue, so a key missing there too is not silently
                // ignored; a resource that is present but not an IValueConverter makes the cast
                // throw.
                return (IValueConverter)Application.Current.Resources[key];
            }
        }
    }
}
