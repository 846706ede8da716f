/*
 * Shows the buy-in limits and the player's credit from an AskCreditData, each line formatted the
 * same way. The OK button awaits the popup's removal and logs any failure.
 */
using System;
using System.Globalization;
using BriteNo.Models;
using BriteNo.UtilityClasses;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace BriteNo.Views.GameTableVisualizer
{
    /// <summary>The buy-in of the replayed table (MAINCREDIT: minimum, maximum and the player's credit); OK closes it.</summary>
    public class CustomCreditsPopup : PopupPage
    {
        public CustomCreditsPopup(AskCreditData CreditData)
        {
            // Each line is the translated key, then " : ", then the value in "0.##" invariant
            // format; 100 shows "100", 250.5 shows "250.5" and 1.234 shows "1.23".
            Label Line(string key, double value) => new Label { TextColor = Color.White, FontSize = App.DefaultFontSize14, Text = App.translateExtension.TranslateTextValue(key) + " : " + value.ToString("0.##", CultureInfo.InvariantCulture) };
            var ok = new Button { Text = App.translateExtension.TranslateTextValue("lblOK"), StyleId = "btnCreditsOk" };
            // The handler is async so the removal can be awaited inside the try, which makes its
            // failure get logged instead of lost.
            ok.Clicked += async (s, e) =>
            {
                try { await PopupNavigation.Instance.RemovePageAsync(this); }
                catch (Exception ex) { ModCommon.TraceLog("Error CustomCreditsPopup-Ok " + ex.Message); }
            };
            Content = new Frame
            {
                BackgroundColor = Color.FromRgba(0, 0, 0, 0.85), CornerRadius = 8, Padding = 16,
                HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center,
                Content = new StackLayout
                {
                    Children =
                    {
                        new Label { TextColor = Color.Gold, FontSize = App.DefaultFontSize16, Text = App.translateExtension.TranslateTextValue("lblBuyIn") },
                        Line("lblMin", CreditData.Min_Limit), Line("lblMax", CreditData.Max_Limit), Line("lblBalance", CreditData.Credit), ok,
                    }
                }
            };
        }
    }
}
