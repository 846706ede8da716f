/*
 * Builds a dimmed popup that lists one cash table's details as translated "label: value" rows
 * under a title, with an OK button that closes it. The caller constructs it once and then calls
 * SetTableInfo with a Table. Each call clears the row list and rebuilds it, so the same popup can
 * be refilled for another table. Dispose empties the rows again.
 */
using System;
using System.Linq;
using BriteNo.Models;
using BriteNo.UtilityClasses;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace BriteNo.Views.CocossharpGameTable.POPUPPAGES
{
    /// <summary>A cash table's facts from its menu: name and id, game, blinds, buy-in range, seats and rake.</summary>
    public class GameTableInfoPopup : PopupPage, IDisposable
    {
        /// <summary>
        /// The only container that SetTableInfo and Row write to; rows appear in the order Row is
        /// called.
        /// </summary>
        readonly StackLayout InfoList = new StackLayout { Spacing = 4 };

        public GameTableInfoPopup()
        {
            BackgroundColor = Color.FromHex("#9907080A");
            var close = new Button { StyleId = "btnCloseTableInfo", Text = App.translateExtension.TranslateTextValue("lblOK") };
            // Removal happens only while the page is on the popup stack, so a tap after it has
            // already been removed does nothing; the removal task is not awaited.
            close.Clicked += (s, e) => { if (PopupNavigation.Instance.PopupStack.Contains(this)) PopupNavigation.Instance.RemovePageAsync(this); };
            Content = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(20),
                Padding = new Thickness(10),
                BackgroundColor = Color.FromHex("#191919"),
                Children = { new Label { Text = App.translateExtension.TranslateTextValue("lblTableInfo"), TextColor = Color.White, FontSize = App.DefaultFontSize18, HorizontalOptions = LayoutOptions.Center }, InfoList, close }
            };
        }

        /// <summary>Shows the table the popup is opened for.</summary>
        public void SetTableInfo(Table table)
        {
            try
            {
                // Clearing first makes repeated calls replace the rows instead of appending a
                // second set.
                InfoList.Children.Clear();
                Row("lblInfoTableName", "lbltable", table.TableName);
                Row("lblInfoTableId", "lblTableId", table.tableid);
                Row("lblInfoGame", "lblTFGame", table.GameName);
                // The server's Blinds text wins when present; otherwise it is built from the two
                // blinds, e.g. SmallBlind 1 and BigBlind 2 give "1/2".
                Row("lblInfoStakes", "lblStakes", string.IsNullOrEmpty(table.Blinds) ? table.SmallBlind + "/" + table.BigBlind : table.Blinds);
                Row("lblInfoBuyIn", "lblBuyIn", table.Min_Limit + " - " + table.Max_Limit);
                Row("lblInfoSeats", "lblAvailable", table.TotalPlayers + "/" + table.Maxplayers);
                // The rake row is added only when RPercent has text, e.g. "5" shows as "5%".
                if (!string.IsNullOrEmpty(table.RPercent)) Row("lblInfoRake", "lblInfoRake", table.RPercent + "%");
            }
            catch (Exception ex)
            {
                // A null table throws at the first Row call, after the clear, so the list is left
                // empty and only the log records it.
                ModCommon.TraceLog("Error GameTableInfoPopup-SetTableInfo " + ex.Message);
            }
        }

        /// <summary>
        /// Trailing colons are trimmed from the translation before ": " is added, so both "Table"
        /// and "Table:" give "Table: value".
        /// </summary>
        void Row(string id, string key, string value) =>
            InfoList.Children.Add(new Label { StyleId = id, Text = App.translateExtension.TranslateTextValue(key).TrimEnd(':') + ": " + value, TextColor = Color.White });

        public void Dispose() => InfoList.Children.Clear();
    }
}
