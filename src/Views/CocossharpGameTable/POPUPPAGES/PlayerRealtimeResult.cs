/*
 * Shows each player's session figures at one table. The constructor builds a ListView whose row
 * template binds a RealtimeResult's name, buy-in, result and hand count, plus a hidden
 * empty-message label and an OK button. The caller sets TableId before the popup shows. Every
 * OnAppearing fetches "GetRealtimeResult" for that table and the current user, rebinds the list
 * and shows the empty message when no rows come back. Dispose detaches the rows.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using BriteNo.Models;
using BriteNo.UtilityClasses;
using BriteNo.WebCall;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace BriteNo.Views.CocossharpGameTable.POPUPPAGES
{
    /// <summary>
    /// The session at this table so far, from the web API (GetRealtimeResult): each player's
    /// buy-ins, present credit, result and hands, loaded each time the popup shows.
    /// </summary>
    public class PlayerRealtimeResult : PopupPage, IDisposable
    {
        /// <summary>
        /// Must be set before the popup appears; it is sent to the server as it is on every load.
        /// </summary>
        public string TableId;
        readonly ListView ResultList;
        readonly Label lblNoResult;

        public PlayerRealtimeResult()
        {
            BackgroundColor = Color.FromHex("#9907080A");
            // HasUnevenRows lets each row size to its content instead of a fixed height.
            ResultList = new ListView { StyleId = "RealtimeResultList", HasUnevenRows = true, BackgroundColor = Color.Transparent };
            // The factory runs for each row, so every row gets its own four labels bound to that
            // row's item.
            ResultList.ItemTemplate = new DataTemplate(() =>
            {
                var name = new Label { TextColor = Color.White, HorizontalOptions = LayoutOptions.FillAndExpand };
                name.SetBinding(Label.TextProperty, nameof(RealtimeResult.PlayerName));
                var buyIn = new Label { TextColor = Color.White };
                // Up to two decimals with no trailing zeros: 100 shows "100", 12.5 shows "12.5",
                // 3.456 shows "3.46".
                buyIn.SetBinding(Label.TextProperty, new Binding(nameof(RealtimeResult.BuyIn), stringFormat: "{0:0.##}"));
                var result = new Label { TextColor = Color.White };
                // Three sections, for positive, negative and zero: 25.5 shows "+25.5", -10 shows
                // "-10", 0 shows "0".
                result.SetBinding(Label.TextProperty, new Binding(nameof(RealtimeResult.Result), stringFormat: "{0:+0.##;-0.##;0}"));
                var hands = new Label { TextColor = Color.White };
                hands.SetBinding(Label.TextProperty, nameof(RealtimeResult.Hands));
                return new ViewCell { View = new StackLayout { Orientation = StackOrientation.Horizontal, Padding = new Thickness(5), Children = { name, buyIn, result, hands } } };
            });
            // Reuses the "no hands played" text and stays hidden until a load returns zero rows.
            lblNoResult = new Label { StyleId = "lblNoResult", Text = App.translateExtension.TranslateTextValue("lblNoHandsPlayed"), TextColor = Color.White, IsVisible = false, HorizontalOptions = LayoutOptions.Center };
            var close = new Button { StyleId = "btnCloseRealtimeResult", Text = App.translateExtension.TranslateTextValue("lblOK") };
            close.Clicked += (s, e) => { if (PopupNavigation.Instance.PopupStack.Contains(this)) PopupNavigation.Instance.RemovePageAsync(this); };
            Content = new StackLayout
            {
                Margin = new Thickness(20, 60),
                Padding = new Thickness(10),
                BackgroundColor = Color.FromHex("#191919"),
                Children = { new Label { Text = App.translateExtension.TranslateTextValue("lblRealtimeResult"), TextColor = Color.White, FontSize = App.DefaultFontSize18, HorizontalOptions = LayoutOptions.Center }, lblNoResult, ResultList, close }
            };
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                // The figures are fetched again on every appearance, so reopening the popup shows
                // fresh numbers.
                string result = await WebServiceCall.GetDataFromAPI("GetRealtimeResult", new TableHandFilter { TableId = TableId, UserId = App.objMainUserViewModel.UserId });
                // A reply that deserializes to null is treated as no rows, which shows the empty
                // message.
                var list = JsonConvert.DeserializeObject<List<RealtimeResult>>(result) ?? new List<RealtimeResult>();
                ResultList.ItemsSource = list;
                lblNoResult.IsVisible = list.Count == 0;
            }
            catch (Exception ex)
            {
                // On failure the list keeps its previous rows and the empty label its previous
                // state.
                ModCommon.TraceLog("Error PlayerRealtimeResult-OnAppearing " + ex.Message);
            }
        }

        public void Dispose() => ResultList.ItemsSource = null;
    }
}
