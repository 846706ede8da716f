/*
 * Builds the popup that shows a hand history, with its layout loaded from XAML and one list row
 * described in code. HandActionTemplate returns a DataTemplate whose factory lays out one grid per
 * row: position image, nickname, action image, amount and current credit. Each of these is bound
 * by path to properties of the row's data item. Values pass through converters looked up by key
 * with FindConverter, and the action type drives both an icon and the text color of the row's
 * labels.
 */
using System;


using Rg.Plugins.Popup.Services;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace BriteNo.Views.CocossharpGameTable.POPUPPAGES
{
    public partial class PlayerHandHistory : Rg.Plugins.Popup.Pages.PopupPage, IDisposable
    {
        /// <summary>
        /// InitializeComponent loads the XAML part of the page, so it must run before any element
        /// named in that XAML is used.
        /// </summary>
        public PlayerHandHistory()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each read of this expression-bodied property creates a new DataTemplate, and its lambda
        /// runs once for each item shown, so every row gets its own grid and controls.
        /// </summary>
        private DataTemplate HandActionTemplate => new DataTemplate(() =>
        {
            var grid = new Grid
            {
                ColumnSpacing = 0d,
                RowSpacing = 0d,
                Padding = new Thickness(4d)
            };
            // A single fixed-height row keeps every entry the same height: 47 units, plus the
            // 4-unit padding on each side.
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(47) });
            // The star widths 15, 35, 15, 15, 10 and 10 sum to 100, so each column takes that
            // percentage of the width left after padding; the nickname column, for example, gets
            // 35 percent.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(15, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(35, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(15, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(15, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(10, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(10, GridUnitType.Star) });

            var positionImage = new Image
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(0d, 0d, 5d, 0d)
            };
            Grid.SetRow(positionImage, 0);
            Grid.SetColumn(positionImage, 0);
            // The binding names no source, so it resolves against the data item that the template
            // is used for.
            positionImage.SetBinding(Image.SourceProperty,
                new Binding("PlayerPosition", converter: FindConverter("HHPlayerPosition")));
            grid.Children.Add(positionImage);

            var nicknameLabel = new Label
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                FontSize = App.DefaultFontSize12
            };
            Grid.SetRow(nicknameLabel, 0);
            Grid.SetColumn(nicknameLabel, 1);
            // The nickname, amount and credit labels all share the same ActionType-to-color
            // binding, so the whole row changes color together.
            nicknameLabel.SetBinding(Label.TextColorProperty,
                new Binding("ActionType", converter: FindConverter("HHWinnerTextColor")));
            nicknameLabel.SetBinding(Label.TextProperty, new Binding("Nickname"));
            grid.Children.Add(nicknameLabel);

            var actionImage = new Image
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(0d, 0d, 5d, 0d)
            };
            Grid.SetRow(actionImage, 0);
            Grid.SetColumn(actionImage, 2);
            actionImage.SetBinding(Image.SourceProperty,
                new Binding("ActionType", converter: FindConverter("HHPlayerAction")));
            grid.Children.Add(actionImage);

            var amountLabel = new Label
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                FontSize = App.DefaultFontSize12
            };
            Grid.SetRow(amountLabel, 0);
            Grid.SetColumn(amountLabel, 3);
            Grid.SetColumnSpan(amountLabel, 2);
            // The converter runs first and its result is then formatted with at most two decimals;
            // a numeric result such as 2.456 would show as 2.46, and 3.5 would stay 3.5.
            amountLabel.SetBinding(Label.TextProperty,
                new Binding("ActionAmount", converter: FindConverter("BigNumberToKMBConverter"), stringFormat: "{0:0.##}"));
            amountLabel.SetBinding(Label.TextColorProperty,
                new Binding("ActionType", converter: FindConverter("HHWinnerTextColor")));
            grid.Children.Add(amountLabel);

            // End alignment pushes the credit toward the right edge of its cell, with a 5-unit
            // right margin.
            var creditLabel = new Label
            {
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(0d, 0d, 5d, 0d),
                FontSize = App.DefaultFontSize12
            };
            Grid.SetRow(creditLabel, 0);
            Grid.SetColumn(creditLabel, 4);
            Grid.SetColumnSpan(creditLabel, 2);
            creditLabel.SetBinding(Label.TextProperty,
                new Binding("PlayerCurrentCredit", converter: FindConverter("BigNumberToKMBConverter"), stringFormat: "{0:0.##}"));
            creditLabel.SetBinding(Label.TextColorProperty,
                new Binding("ActionType", converter: FindConverter("HHWinnerTextColor")));
            grid.Children.Add(creditLabel);

            return grid;
        });
    }
}
