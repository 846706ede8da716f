/*
 * Builds the view for one game table in the lobby list in code. The view is a grid of two rows and
 * two columns holding a background image, the table name, a blinds line, a players icon with a
 * count, and a game-type icon. Nearly every value comes from a binding against the item's binding
 * context. Every size passes through one shared converter, given "W" for widths and "H" for
 * heights. Converters are found in the page's resources first and in the application's otherwise,
 * and two helpers choose margins by platform and device idiom.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Xamarin.Forms.PlatformConfiguration;
using BriteNo.UtilityClasses;
using BriteNo.LanguageHelpers;
using System.Windows.Input;
using Newtonsoft.Json;
using System.Net.Http.Headers;
using Xamarin.Essentials;
using DLToolkit.Forms.Controls;
using Rg.Plugins.Popup.Services;
using Point = Xamarin.Forms.Point;

namespace BriteNo.Views.Lobby
{
    public partial class NewGameLobby : ContentPage, IDisposable
    {
        /// <summary>
        /// Looks up a value converter by key, trying the page's own Resources before the
        /// application's. If the key is in neither dictionary, the application indexer throws. If
        /// the stored value is not an IValueConverter, the cast throws.
        /// </summary>
        private IValueConverter FindConverter(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out object value))
                return (IValueConverter)value;
            return (IValueConverter)Application.Current.Resources[key];
        }

        /// <summary>
        /// Chooses a margin by platform: the mobile value on iOS or Android, the uwp value on UWP,
        /// and a zero Thickness on any other platform.
        /// </summary>
        private static Thickness PlatformMargin(Thickness mobile, Thickness uwp)
        {
            if (Device.RuntimePlatform == Device.iOS || Device.RuntimePlatform == Device.Android)
                return mobile;
            if (Device.RuntimePlatform == Device.UWP)
                return uwp;
            return new Thickness();
        }

        /// <summary>
        /// On iOS and Android this gives side margins of 40, with a top margin of 28 on tablets and
        /// 16 on phones. Other idioms on those platforms, and every other platform, get zero.
        /// </summary>
        private static Thickness TableNameMargin()
        {
            if (Device.RuntimePlatform == Device.iOS || Device.RuntimePlatform == Device.Android)
            {
                if (Device.Idiom == TargetIdiom.Tablet)
                    return new Thickness(40, 28, 40, 0);
                if (Device.Idiom == TargetIdiom.Phone)
                    return new Thickness(40, 16, 40, 0);
            }
            return new Thickness();
        }

        // Builds one game table tile of the lobby list.
        private View CreateGameTableTemplate()
        {
            IValueConverter sizeConverter = FindConverter("DSFValueConvert");

            var grid = new Grid();

            var firstRow = new RowDefinition();
            // Both rows bind to the same GLTViewRHeight through the "H" size conversion, so the
            // two rows end up the same height.
            firstRow.SetBinding(RowDefinition.HeightProperty, new Binding("GLTViewRHeight", converter: sizeConverter, converterParameter: "H"));
            grid.RowDefinitions.Add(firstRow);
            var secondRow = new RowDefinition();
            secondRow.SetBinding(RowDefinition.HeightProperty, new Binding("GLTViewRHeight", converter: sizeConverter, converterParameter: "H"));
            grid.RowDefinitions.Add(secondRow);

            // The equal star weights split the width in half; only their ratio matters, so 25:25
            // acts like 1:1.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(25, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(25, GridUnitType.Star) });

            var backgroundImage = new Image();
            Grid.SetRow(backgroundImage, 0);
            // Spanning every row and column puts the image behind the whole tile. Children added
            // later draw on top of it, so it must stay the first child.
            Grid.SetRowSpan(backgroundImage, 2);
            Grid.SetColumn(backgroundImage, 0);
            Grid.SetColumnSpan(backgroundImage, 2);
            backgroundImage.SetBinding(Image.SourceProperty, new Binding("GameID", converter: FindConverter("GameIDToGameBGImageConverter")));
            backgroundImage.SetBinding(VisualElement.WidthRequestProperty, new Binding("LTViewImgWidth", converter: sizeConverter, converterParameter: "W"));
            backgroundImage.SetBinding(VisualElement.HeightRequestProperty, new Binding("LTViewImgHeight", converter: sizeConverter, converterParameter: "H"));
            grid.Children.Add(backgroundImage);

            var tableNameLabel = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Start,
                LineBreakMode = LineBreakMode.TailTruncation,
                Margin = TableNameMargin()
            };
            // The name shares row 0 with the blinds label. Top alignment and truncation keep the
            // name clear of the blinds text, which is bottom-aligned.
            Grid.SetRow(tableNameLabel, 0);
            Grid.SetColumn(tableNameLabel, 0);
            Grid.SetColumnSpan(tableNameLabel, 2);
            var tableNameSpan = new Span
            {
                FontFamily = "RobotoRegular",
                FontSize = App.DefaultFontSize16,
                TextColor = Color.White
            };
            tableNameSpan.SetBinding(Span.TextProperty, new Binding("TableName"));
            var tableNameText = new FormattedString();
            tableNameText.Spans.Add(tableNameSpan);
            tableNameLabel.FormattedText = tableNameText;
            grid.Children.Add(tableNameLabel);

            var blindsLabel = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.End,
                Margin = new Thickness(0, 6, 0, -6),
                TextColor = Color.White,
                FontSize = App.DefaultFontSize13
            };
            Grid.SetRow(blindsLabel, 0);
            Grid.SetColumn(blindsLabel, 0);
            Grid.SetColumnSpan(blindsLabel, 2);
            var blindsCaptionSpan = new Span
            {
                Text = (string)((IMarkupExtension)new TranslateExtension { Text = "lblbtnBlinds" }).ProvideValue(null)
            };
            var blindsValueSpan = new Span();
            // The format " : {0}" is applied to the converter's output, so this span shows a colon
            // and then the converted blinds value after the caption span.
            blindsValueSpan.SetBinding(Span.TextProperty, new Binding("Blinds", converter: FindConverter("BigNumberToKMBConverter"), stringFormat: " : {0}"));
            var blindsText = new FormattedString();
            blindsText.Spans.Add(blindsCaptionSpan);
            blindsText.Spans.Add(blindsValueSpan);
            blindsLabel.FormattedText = blindsText;
            grid.Children.Add(blindsLabel);

            var playersImage = new Image
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Start,
                Margin = PlatformMargin(new Thickness(0, 1, 0, 0), new Thickness(0, 5, 0, 0))
            };
            // The icon sits in column 0 aligned to the end, and the count sits in column 1 aligned
            // to the start, so the pair meets at the tile's centre line.
            Grid.SetRow(playersImage, 1);
            Grid.SetColumn(playersImage, 0);
            // Path "." with an explicit source binds to AnimationCLS.Image_User1 itself, so this
            // image ignores the item's binding context.
            playersImage.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.Image_User1));
            playersImage.SetBinding(VisualElement.WidthRequestProperty, new Binding("GTInfoImgWidth", converter: sizeConverter, converterParameter: "W"));
            playersImage.SetBinding(VisualElement.HeightRequestProperty, new Binding("GTInfoImgHeight", converter: sizeConverter, converterParameter: "H"));
            grid.Children.Add(playersImage);

            var playersLabel = new Label
            {
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Start,
                TextColor = Color.FromHex("#61FF00"),
                FontSize = App.DefaultFontSize10,
                Margin = PlatformMargin(new Thickness(0, 2, 0, 0), new Thickness(-5, 6, 5, 0))
            };
            Grid.SetRow(playersLabel, 1);
            Grid.SetColumn(playersLabel, 1);
            playersLabel.SetBinding(Label.TextProperty, new Binding("TotalPlayers"));
            grid.Children.Add(playersLabel);

            var gameTypeImage = new Image
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, 3, 0, -3)
            };
            // This icon spans both columns of row 1, so it shares cells with the players icon and
            // count; CenterAndExpand keeps it horizontally centred between them.
            Grid.SetRow(gameTypeImage, 1);
            Grid.SetColumn(gameTypeImage, 0);
            Grid.SetColumnSpan(gameTypeImage, 2);
            gameTypeImage.SetBinding(Image.SourceProperty, new Binding("GameID", converter: FindConverter("GameIDToGameTypeIconConverter")));
            gameTypeImage.SetBinding(VisualElement.WidthRequestProperty, new Binding("GTypeImgWidth", converter: sizeConverter, converterParameter: "W"));
            gameTypeImage.SetBinding(VisualElement.HeightRequestProperty, new Binding("GTypeImgHeight", converter: sizeConverter, converterParameter: "H"));
            grid.Children.Add(gameTypeImage);

            // The grid is returned without a binding context of its own. Its bindings resolve only
            // once a context, such as a list item, is assigned to it.
            return grid;
        }
    }
}
