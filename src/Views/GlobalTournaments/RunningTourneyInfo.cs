/*
 * Each time it appears, lists ModCommon.RunningTourneyList by name and game type, showing a
 * message when the list is empty. The OK button closes it, and Dispose detaches the list from the
 * view.
 */
using System;
using System.Linq;
using BriteNo.Models;
using BriteNo.UtilityClasses;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace BriteNo.Views.GlobalTournaments
{
    /// <summary>The user's running tournaments (ModCommon.RunningTourneyList), from the table's menu.</summary>
    public class RunningTourneyInfo : PopupPage, IDisposable
    {
        readonly ListView TourneyList;
        readonly Label lblNoTourney;

        public RunningTourneyInfo()
        {
            BackgroundColor = Color.FromHex("#9907080A");
            TourneyList = new ListView { StyleId = "RunningTourneyList", BackgroundColor = Color.Transparent };
            TourneyList.ItemTemplate = new DataTemplate(() =>
            {
                var cell = new TextCell { TextColor = Color.White, DetailColor = Color.Gray };
                // The bindings use AutoPopupTournamentClass property names, so list items are
                // expected to carry those properties.
                cell.SetBinding(TextCell.TextProperty, nameof(AutoPopupTournamentClass.TournamentName));
                cell.SetBinding(TextCell.DetailProperty, nameof(AutoPopupTournamentClass.TournamentGameType));
                return cell;
            });
            lblNoTourney = new Label { StyleId = "lblNoRunningTourney", Text = App.translateExtension.TranslateTextValue("TMsgSelectTourToJoin"), TextColor = Color.White, HorizontalOptions = LayoutOptions.Center };
            var close = new Button { StyleId = "btnCloseRunningTourney", Text = App.translateExtension.TranslateTextValue("lblOK") };
            // Removes the popup only while it is on the stack, so repeated taps do nothing once it
            // has gone.
            close.Clicked += (s, e) => { if (PopupNavigation.Instance.PopupStack.Contains(this)) PopupNavigation.Instance.RemovePageAsync(this); };
            Content = new StackLayout
            {
                Margin = new Thickness(20, 80),
                Padding = new Thickness(10),
                BackgroundColor = Color.FromHex("#191919"),
                Children = { new Label { Text = App.translateExtension.TranslateTextValue("lblRunningTourneys"), TextColor = Color.White, FontSize = App.DefaultFontSize18, HorizontalOptions = LayoutOptions.Center }, lblNoTourney, TourneyList, close }
            };
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                // Clearing first makes the list rebind when the same list instance is assigned
                // again, so tournaments added since the last showing appear.
                TourneyList.ItemsSource = null;
                TourneyList.ItemsSource = ModCommon.RunningTourneyList;
                // The "select a tournament" message shows only when nothing is running; with one
                // or more entries it is hidden.
                lblNoTourney.IsVisible = ModCommon.RunningTourneyList.Count == 0;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error RunningTourneyInfo-OnAppearing " + ex.Message);
            }
        }

        public void Dispose() => TourneyList.ItemsSource = null;
    }
}
