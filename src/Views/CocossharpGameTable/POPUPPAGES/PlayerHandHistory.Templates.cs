/*
 * Builds in code the list cell that shows one entry of a player's hand history on this popup page.
 * It looks up two value converters by resource key, then lays out a ten-column grid holding a
 * background image, seven hand-card images, five table-card images and two text labels. All
 * bindings read from the cell's binding context, so each item must expose MyCard1 to MyCard7,
 * OpenCard1 to OpenCard5, HandNumber, PlayerName and HHCurentHandGameID. If either converter key
 * cannot be resolved, the cell is not built and a KeyNotFoundException is thrown.
 */
using System;
using System.Collections.Generic;
using BriteNo.LanguageHelpers;
using BriteNo.Models;
using BriteNo.NativeControls;
using BriteNo.UtilityClasses;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace BriteNo.Views.CocossharpGameTable.POPUPPAGES
{
    public partial class PlayerHandHistory : PopupPage, IDisposable
    {
        /// <summary>
        /// Searches the page's own Resources first and the application's Resources second, so a
        /// page-level entry wins when both define the key. The cast throws if the found resource is
        /// not an IValueConverter.
        /// </summary>
        private IValueConverter FindConverter(string key)
        {
            object value;
            if (Resources != null && Resources.TryGetValue(key, out value))
                return (IValueConverter)value;
            if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return (IValueConverter)value;
            throw new KeyNotFoundException("StaticResource not found for key " + key);
        }

        private NativeViewCell CreateHandHistoryCell()
        {
            var cell = new NativeViewCell();

            var clubGrid = new Grid
            {
                StyleId = "ClubGrid",
                ColumnSpacing = 0d,
                RowSpacing = 0d,
                Padding = new Thickness(0d)
            };

            // The star weights add up to exactly 100 (2 + 18.2 + 18.2 + 4 + 5 × 11.12 + 2), so
            // each value acts as a percentage of the cell width. Columns 1 and 2 hold the hand
            // cards, column 3 is a gap, and columns 4 to 8 hold the table cards.
            var columnWidths = new[] { 2d, 18.2d, 18.2d, 4d, 11.12d, 11.12d, 11.12d, 11.12d, 11.12d, 2d };
            foreach (var width in columnWidths)
                clubGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(width, GridUnitType.Star) });

            // Row 0 is a fixed 300-unit content row that every image and label is placed in. Row 1
            // is a 12-unit strip left empty below it.
            clubGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(300d) });
            clubGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(12d) });

            var background = new Image
            {
                Aspect = Aspect.Fill,
                Source = ImageSource.FromFile("HandCardsBG"),
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand
            };
            Grid.SetRow(background, 0);
            Grid.SetColumn(background, 0);
            Grid.SetColumnSpan(background, 10);
            clubGrid.Children.Add(background);

            var cardPositionConverter = FindConverter("HHCardPOSX");
            // Children added later are drawn above earlier ones, so this order draws card 4
            // beneath cards 2 and 3.
            var handCardOrder = new[] { 1, 4, 2, 3, 5, 6, 7 };
            foreach (var cardNumber in handCardOrder)
            {
                var handCard = new Image
                {
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Start,
                    HeightRequest = 143d,
                    WidthRequest = 102d
                };
                Grid.SetRow(handCard, 0);
                Grid.SetColumn(handCard, 1);
                // All seven hand cards start at the same left edge of columns 1 and 2, so their
                // horizontal spread comes entirely from the TranslationX binding below.
                Grid.SetColumnSpan(handCard, 2);
                handCard.SetBinding(Image.SourceProperty, new Binding("MyCard" + cardNumber));
                // The converter receives the item's HHCurentHandGameID as its value and this
                // card's number as a string parameter. For example, card 4 is passed the parameter
                // "4".
                handCard.SetBinding(VisualElement.TranslationXProperty,
                    new Binding("HHCurentHandGameID", converter: cardPositionConverter, converterParameter: cardNumber.ToString()));
                clubGrid.Children.Add(handCard);
            }

            var cardConverter = FindConverter("cardConverter");
            for (int openCard = 1; openCard <= 5; openCard++)
            {
                var tableCard = new Image
                {
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Center,
                    HeightRequest = 143d,
                    WidthRequest = 102d
                };
                Grid.SetRow(tableCard, 0);
                // openCard runs from 1 to 5, which places the cards in columns 4 to 8, one card
                // per 11.12-weight column.
                Grid.SetColumn(tableCard, 3 + openCard);
                tableCard.SetBinding(Image.SourceProperty, new Binding("OpenCard" + openCard, converter: cardConverter));
                clubGrid.Children.Add(tableCard);
            }

            var handNumberLabel = new Label
            {
                TextColor = Color.White,
                FontSize = App.DefaultFontSize8,
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Start,
                Margin = new Thickness(10d, 5d, 0d, 0d)
            };
            Grid.SetRow(handNumberLabel, 0);
            Grid.SetColumn(handNumberLabel, 0);
            Grid.SetColumnSpan(handNumberLabel, 10);
            // A HandNumber of 123 displays as "Hands ID: 123".
            handNumberLabel.SetBinding(Label.TextProperty, new Binding("HandNumber", stringFormat: "Hands ID: {0}"));
            clubGrid.Children.Add(handNumberLabel);

            var playerNameLabel = new Label
            {
                TextColor = Color.White,
                FontSize = App.DefaultFontSize8,
                VerticalOptions = LayoutOptions.End,
                HorizontalOptions = LayoutOptions.Start,
                Margin = new Thickness(10d, 0d, 0d, 6d)
            };
            Grid.SetRow(playerNameLabel, 0);
            Grid.SetColumn(playerNameLabel, 0);
            // Spanning columns 0 to 5 limits the name to about the left 64.64% of the width,
            // keeping it clear of the right-aligned label.
            Grid.SetColumnSpan(playerNameLabel, 6);
            playerNameLabel.SetBinding(Label.TextProperty, new Binding("PlayerName"));
            clubGrid.Children.Add(playerNameLabel);

            var centerLabel = new Label
            {
                Text = "",
                TextColor = Color.White,
                FontSize = App.DefaultFontSize8,
                VerticalOptions = LayoutOptions.End,
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(0d, 0d, 0d, 5d)
            };
            // The label spans all ten columns, so Center aligns it to the full cell width.
            Grid.SetRow(centerLabel, 0);
            Grid.SetColumn(centerLabel, 0);
            Grid.SetColumnSpan(centerLabel, 10);
            clubGrid.Children.Add(centerLabel);

            var rightLabel = new Label
            {
                Text = "",
                TextColor = Color.FromHex("#F56360"),
                FontSize = App.DefaultFontSize8,
                VerticalOptions = LayoutOptions.End,
                HorizontalOptions = LayoutOptions.End,
                Margin = new Thickness(0d, 0d, 10d, 5d)
            };
            Grid.SetRow(rightLabel, 0);
            Grid.SetColumn(rightLabel, 0);
            Grid.SetColumnSpan(rightLabel, 10);
            clubGrid.Children.Add(rightLabel);

            // Each call returns a new cell with its own grid. Only the converter instances come
            // from shared resources.
            cell.View = clubGrid;
            return cell;
        }
    }
}
