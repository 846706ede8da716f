/*
 * Builds in code the DataTemplate for each row of the lobby's table list, plus two helpers it
 * relies on. The template factory looks up its converters and then builds a grid with two rows and
 * five columns. Row heights and icon sizes come from values bound through one converter, which
 * gets "H" or "W" as its parameter. The grid holds a background image, the table name, a game-type
 * icon, a strip of badges that show or hide, the blinds, the buy-in range and a seat progress bar
 * with a player count laid over it. FindStaticResource looks up each converter key in the page's
 * resources first, then in the application's, and wraps each finished grid in a RippleViewCell.
 */
namespace BriteNo.Views.Lobby
{
    using System;
    using BriteNo.Models;
    using BriteNo.NativeControls;
    using BriteNo.UtilityClasses;
    using Xamarin.Essentials;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;


    public partial class NewGameLobby : ContentPage, IDisposable
    {
        // Row template of the table list: name, game type, info badges, blinds, buy-in range and seats.
        private DataTemplate CreateLobbyTableTemplate()
        {
            // The factory lambda runs once for every cell the list creates, so each row gets its
            // own converters lookup and its own view instances; no control is shared between rows.
            return new DataTemplate(() =>
            {
                // The `as` cast yields null when FindStaticResource finds nothing or the value is
                // not a converter, and these bindings then pass the bound value through
                // unconverted.
                var sizeConverter = FindStaticResource("DSFValueConvert") as IValueConverter;
                var numberConverter = FindStaticResource("BigNumberToKMBConverter") as IValueConverter;

                var rowGrid = new Grid
                {
                    RowSpacing = 1,
                    ColumnSpacing = 0,
                    BackgroundColor = Color.Transparent,
                    Margin = new Thickness(2, 4, 2, 4)
                };
                // Star widths 37, 14, 27, 20 and 18 sum to 116, so each column gets its share of
                // the row width; for a 116-unit row, column 0 (name and badges) gets 37 units and
                // column 4 (seats) gets 18.
                rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(37, GridUnitType.Star) });
                rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(14, GridUnitType.Star) });
                rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(27, GridUnitType.Star) });
                rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20, GridUnitType.Star) });
                rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(18, GridUnitType.Star) });

                var firstRow = new RowDefinition();
                // Both row heights are bound to properties of the row's binding context, not
                // fixed, and take the "H" parameter like every height binding here, while width
                // bindings pass "W".
                firstRow.SetBinding(RowDefinition.HeightProperty, new Binding("GLListR1Height", converter: sizeConverter, converterParameter: "H"));
                rowGrid.RowDefinitions.Add(firstRow);
                var secondRow = new RowDefinition();
                secondRow.SetBinding(RowDefinition.HeightProperty, new Binding("GLListR2Height", converter: sizeConverter, converterParameter: "H"));
                rowGrid.RowDefinitions.Add(secondRow);

                var background = new Image
                {
                    Aspect = Aspect.Fill,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                Grid.SetColumn(background, 0);
                Grid.SetRow(background, 0);
                // A "." path with an explicit source binds to the source object itself, so every
                // row shows AnimationCLS.newrowbg whatever its binding context is; being the first
                // child, it is drawn beneath everything added later.
                background.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.newrowbg));
                Grid.SetRowSpan(background, 2);
                // Spanning both rows and all five columns makes the background cover the whole
                // row.
                Grid.SetColumnSpan(background, 5);
                rowGrid.Children.Add(background);

                var tableNameLabel = new Label
                {
                    LineBreakMode = LineBreakMode.TailTruncation,
                    FontSize = App.DefaultFontSize14,
                    VerticalOptions = LayoutOptions.Center,
                    Margin = new Thickness(10, 5, 0, 0)
                };
                Grid.SetRow(tableNameLabel, 0);
                Grid.SetColumn(tableNameLabel, 0);
                tableNameLabel.SetBinding(Label.TextProperty, new Binding("TableName"));
                // The text colour is derived from ColorCode through the TableNameColor converter,
                // separate from the name text itself.
                tableNameLabel.SetBinding(Label.TextColorProperty, new Binding("ColorCode", converter: FindStaticResource("TableNameColor") as IValueConverter));
                rowGrid.Children.Add(tableNameLabel);

                var gameTypeImage = new Image
                {
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetRow(gameTypeImage, 0);
                // Spanning both rows centres the game-type icon vertically across the full row
                // height, unlike the name, which sits in row 0 only.
                Grid.SetRowSpan(gameTypeImage, 2);
                Grid.SetColumn(gameTypeImage, 1);
                gameTypeImage.SetBinding(Image.SourceProperty, new Binding("GameID", converter: FindStaticResource("GameIDToGameTypeIconConverter") as IValueConverter));
                gameTypeImage.SetBinding(VisualElement.WidthRequestProperty, new Binding("GTypeImgWidth", converter: sizeConverter, converterParameter: "W"));
                gameTypeImage.SetBinding(VisualElement.HeightRequestProperty, new Binding("GTypeImgHeight", converter: sizeConverter, converterParameter: "H"));
                rowGrid.Children.Add(gameTypeImage);

                var infoStack = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 5,
                    Margin = new Thickness(10, -5, 0, 5),
                    FlowDirection = FlowDirection.MatchParent
                };
                Grid.SetRow(infoStack, 1);
                Grid.SetColumn(infoStack, 0);
                // Badges appear left to right in the order they are added; each one shows only
                // when its bound property is true, so hidden badges take no space in the
                // horizontal stack.
                infoStack.Children.Add(CreateInfoIcon(AnimationCLS.Image_Badbeat, sizeConverter, "IsBadBeatJackpot"));
                infoStack.Children.Add(CreateInfoIcon(AnimationCLS.Image_Private, sizeConverter, "IsPassword"));
                infoStack.Children.Add(CreateInfoIcon(AnimationCLS.Image_Anonymous, sizeConverter, "IsAnonymous"));
                infoStack.Children.Add(CreateInfoIcon(AnimationCLS.Image_Runittwice, sizeConverter, "IsRITTable"));
                infoStack.Children.Add(CreateInfoIcon(AnimationCLS.Image_Fast, sizeConverter, "IsFast"));
                infoStack.Children.Add(CreateInfoIcon(AnimationCLS.Image_Turbo, sizeConverter, "IsTourbo"));
                // A null path leaves the waiting icon with no visibility binding, so it always
                // shows, followed by the WaitingPlrs count label.
                infoStack.Children.Add(CreateInfoIcon(AnimationCLS.Image_Waiting, sizeConverter, null));

                var waitingLabel = new Label
                {
                    TextColor = Color.FromHex("#9DB7D7"),
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center,
                    FontSize = App.DefaultFontSize13
                };
                waitingLabel.SetBinding(Label.TextProperty, new Binding("WaitingPlrs"));
                infoStack.Children.Add(waitingLabel);

                // The bomb-pot badge comes after the waiting count, so it is the last item in the
                // strip.
                infoStack.Children.Add(CreateInfoIcon(AnimationCLS.Image_BombPot, sizeConverter, "IsBombPot"));
                rowGrid.Children.Add(infoStack);

                var blindsGrid = new Grid
                {
                    ColumnSpacing = 5,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };
                Grid.SetRow(blindsGrid, 0);
                Grid.SetRowSpan(blindsGrid, 2);
                Grid.SetColumn(blindsGrid, 2);
                // Two columns are defined, but the only child, blindsLabel, falls in column 0, the
                // Auto column.
                blindsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                blindsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                var blindsSpan = new Span
                {
                    FontFamily = "RobotoRegular",
                    FontSize = App.DefaultFontSize13,
                    TextColor = Color.White,
                    FontAttributes = FontAttributes.None
                };
                // StringFormat is applied to the converter's output, so a numeric result such as
                // 0.5 becomes "0.50", while a string result is shown as it is, because strings
                // ignore the F2 specifier.
                blindsSpan.SetBinding(Span.TextProperty, new Binding("Blinds", converter: numberConverter, stringFormat: "{0:F2}"));
                var blindsLabel = new Label { FormattedText = new FormattedString { Spans = { blindsSpan } } };
                blindsGrid.Children.Add(blindsLabel);
                rowGrid.Children.Add(blindsGrid);

                var buyInGrid = new Grid
                {
                    ColumnSpacing = 5,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };
                Grid.SetRow(buyInGrid, 0);
                Grid.SetRowSpan(buyInGrid, 2);
                Grid.SetColumn(buyInGrid, 3);
                var buyInSpan = new Span
                {
                    FontFamily = "RobotoRegular",
                    FontAttributes = FontAttributes.None,
                    FontSize = App.DefaultFontSize13,
                    TextColor = Color.White
                };
                // The buy-in range goes through the same number converter as the blinds but
                // without a string format.
                buyInSpan.SetBinding(Span.TextProperty, new Binding("MinMax", converter: numberConverter));
                var buyInLabel = new Label { FormattedText = new FormattedString { Spans = { buyInSpan } } };
                buyInGrid.Children.Add(buyInLabel);
                rowGrid.Children.Add(buyInGrid);

                // The bar's maximum is Maxplayers and its progress is AvlPlayers, so 3 of 9 fills
                // one third of the bar.
                var seatsProgress = new NativeProgressbar();
                Grid.SetRow(seatsProgress, 0);
                Grid.SetRowSpan(seatsProgress, 2);
                Grid.SetColumn(seatsProgress, 4);
                seatsProgress.SetBinding(NativeProgressbar.MaxValueProperty, new Binding("Maxplayers"));
                seatsProgress.SetBinding(NativeProgressbar.ProgressValueProperty, new Binding("AvlPlayers"));
                rowGrid.Children.Add(seatsProgress);

                // Added after the progress bar in the same cell, so the player count is drawn on
                // top of the bar.
                var playersLabel = new Label();
                Grid.SetRow(playersLabel, 0);
                Grid.SetRowSpan(playersLabel, 2);
                Grid.SetColumn(playersLabel, 4);
                // A dynamic resource reference makes the label pick up a replacement
                // LobbyTableStatuslabelStyle whenever that resource changes.
                playersLabel.SetDynamicResource(VisualElement.StyleProperty, "LobbyTableStatuslabelStyle");
                var playersSpan = new Span
                {
                    FontFamily = "RobotoRegular",
                    FontSize = App.DefaultFontSize12,
                    FontAttributes = FontAttributes.Bold
                };
                playersSpan.SetBinding(Span.TextProperty, new Binding("TotalPlayers"));
                playersLabel.FormattedText = new FormattedString { Spans = { playersSpan } };
                rowGrid.Children.Add(playersLabel);

                // RippleViewCell wraps the grid as the cell's view; the same cell type is returned
                // for every row.
                return new RippleViewCell { View = rowGrid };
            });
        }

        /// <summary>
        /// Builds one badge image whose source is the fixed icon and whose size is bound to the
        /// row's GTInfoImgWidth and GTInfoImgHeight; a non-null visibilityPath is bound to
        /// IsVisible.
        /// </summary>
        private Image CreateInfoIcon(ImageSource icon, IValueConverter sizeConverter, string visibilityPath)
        {
            var image = new Image
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            image.SetBinding(Image.SourceProperty, new Binding(".", source: icon));
            image.SetBinding(VisualElement.WidthRequestProperty, new Binding("GTInfoImgWidth", converter: sizeConverter, converterParameter: "W"));
            image.SetBinding(VisualElement.HeightRequestProperty, new Binding("GTInfoImgHeight", converter: sizeConverter, converterParameter: "H"));
            // Without this check, a null path would create a binding with a null path instead of
            // leaving the icon always visible.
            if (visibilityPath != null)
                image.SetBinding(VisualElement.IsVisibleProperty, new Binding(visibilityPath));
            return image;
        }

        /// <summary>
        /// Looks up a key in the page's resources first, so a page entry overrides an application
        /// entry with the same key; returns null when neither dictionary holds it, or when
        /// Application.Current or its resources are null.
        /// </summary>
        private object FindStaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            return null;
        }
    }
}
