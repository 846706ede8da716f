using System;
using System.Collections.Generic;
using BriteNo.Models;
using BriteNo.Views;
using Rg.Plugins.Popup.Extensions;
using XamForms.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BriteNo.LanguageHelpers;
using BriteNo.UtilityClasses;
using Newtonsoft.Json;
using Xamarin.Essentials;
using System.Net.Http;
using System.Text;
using Plugin.Settings;

namespace BriteNo.Views.CocossharpGameTable.POPUPPAGES
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectHandForVisualizer : Rg.Plugins.Popup.Pages.PopupPage
    {
        int PlayerID;
        int VirtualTableID;
        /// <summary>
        /// Fills the popup with the given hand rows; each row gets its cells from CreateHandCell,
        /// and the range text is shown as given.
        /// </summary>
        public SelectHandForVisualizer(int playerID,int virtualTableID, List<UGGameLog_HandHistoryList> lobbyHand, String range)
        {
            InitializeComponent();
            // The template is set before ItemsSource so every row is built by CreateHandCell
            // rather than a default cell.
            hand_List.ItemTemplate = new DataTemplate(CreateHandCell);
            PlayerID = playerID;
            VirtualTableID = virtualTableID;
            lblText.Text = MultilingualResource.ResourceManager.GetString("LabelSelectHand",LocalizationResourcesManager.Instance.Culture);
            hand_List.ItemsSource = lobbyHand;
            lblRange.Text = range;
        }

        /// <summary>
        /// Builds one row: hand number, winner, pot and seven card images in four star columns
        /// sized 20:25:20:42 across a fixed 40-unit height.
        /// </summary>
        private ViewCell CreateHandCell()
        {
            var cell = new ViewCell();
            cell.Appearing += Cell_OnAppearing;

            var grid = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(25, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(42, GridUnitType.Star) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });

            var handLabel = new Label
            {
                TextColor = Color.White,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(4, 0, 2, 0),
                LineBreakMode = LineBreakMode.NoWrap
            };
            handLabel.SetBinding(Label.TextProperty, "HandID");
            grid.Children.Add(handLabel, 0, 0);

            var winnerLabel = new Label
            {
                TextColor = Color.White,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(0, 0, 2, 0),
                LineBreakMode = LineBreakMode.NoWrap
            };
            winnerLabel.SetBinding(Label.TextProperty, "WinnerName");
            grid.Children.Add(winnerLabel, 1, 0);

            var potLabel = new Label
            {
                TextColor = Color.White,
                HorizontalTextAlignment = TextAlignment.End,
                VerticalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(0, 0, 2, 0),
                LineBreakMode = LineBreakMode.NoWrap
            };
            // The pot value goes through the big-number converter first; the format string is then
            // applied to what that converter returns.
            potLabel.SetBinding(Label.TextProperty, new Binding("PotValue", converter: GetConverter("BigNumberToKMBConverter"), stringFormat: "{0:0.##}"));
            grid.Children.Add(potLabel, 2, 0);

            var cards = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 1,
                FlowDirection = FlowDirection.MatchParent,
                HorizontalOptions = LayoutOptions.Center
            };

            var faceCards = GetConverter("HHFaceCards");
            var faceCardsVisibility = GetConverter("HHFaceCardsVisibility");
            // Seven image slots are always created, one per possible card, and each receives its
            // index as a string parameter so the converters can pick the matching card.
            for (int cardIndex = 0; cardIndex < 7; cardIndex++)
            {
                var card = new Image
                {
                    HeightRequest = 20,
                    WidthRequest = 15,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Center
                };
                card.SetBinding(Image.SourceProperty, new Binding("WinnerCards", converter: faceCards, converterParameter: cardIndex.ToString()));
                // Only slots 2 to 6 bind their visibility, so the first two card images always
                // stay visible while the rest can be hidden per hand.
                if (cardIndex >= 2)
                {
                    card.SetBinding(VisualElement.IsVisibleProperty, new Binding("WinnerCards", converter: faceCardsVisibility, converterParameter: cardIndex.ToString()));
                }
                cards.Children.Add(card);
            }
            grid.Children.Add(cards, 3, 0);

            cell.View = grid;
            return cell;
        }

        /// <summary>
        /// The page's own resources take precedence over application-wide ones; a key missing from
        /// both makes the indexer throw.
        /// </summary>
        private IValueConverter GetConverter(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out object value))
            {
                return (IValueConverter)value;
            }
            return (IValueConverter)Application.Current.Resources[key];
        }

        private void Cell_OnAppearing(object sender, EventArgs e)
        {
        }

        private async void HandHistory_Clicked(object sender, EventArgs e)
        {
            // With nothing selected a click does nothing; otherwise every open popup is closed,
            // not just this one.
            if (hand_List.SelectedItem != null)
            {
                await Navigation.PopAllPopupAsync();
            }
        }
    }
}
