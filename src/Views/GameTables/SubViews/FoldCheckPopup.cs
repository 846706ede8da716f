/*
 * Asks whether to fold or to check instead. Either button closes the popup and then sends the
 * choice through PopupCommand; a check also carries the user's email and TableId. TableId must be
 * set before the popup is shown.
 */
using System;
using System.Linq;
using BriteNo.UtilityClasses;
using BriteNo.Views.CocossharpGameTable.POPUPPAGES;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace BriteNo.Views.GameTables.SubViews
{
    /// <summary>
    /// Fold pressed while a check is free: the user confirms the fold or checks instead. The
    /// choice goes to the table through PopupCommand ("FOLD", or "CHECK" email tableid).
    /// </summary>
    public class FoldCheckPopup : PopupPage, IDisposable
    {
        public event PopupCommandDelegate PopupCommand;
        /// <summary>The table the check is for.</summary>
        public string TableId { get; set; }

        public FoldCheckPopup()
        {
            // An eight-digit hex value is ARGB, so the page behind stays partly visible through a
            // dark overlay.
            BackgroundColor = Color.FromHex("#9907080A");
            // A tap on the backdrop must not dismiss the popup, so one of the two buttons has to
            // be chosen.
            CloseWhenBackgroundIsClicked = false;
            var fold = new Button { StyleId = "btnFoldConfirm", Text = App.translateExtension.TranslateTextValue("lblFold") };
            fold.Clicked += (s, e) => Choose("FOLD");
            var check = new Button { StyleId = "btnCheckInstead", Text = App.translateExtension.TranslateTextValue("lblCheck") };
            check.Clicked += (s, e) => Choose("CHECK");
            Content = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(20),
                Padding = new Thickness(10),
                BackgroundColor = Color.FromHex("#191919"),
                Children =
                {
                    new Label { StyleId = "lblFoldCheck", Text = App.translateExtension.TranslateTextValue("lblFoldCheckMessage"), TextColor = Color.White, HorizontalTextAlignment = TextAlignment.Center },
                    new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.Center, Children = { fold, check } },
                }
            };
        }

        async void Choose(string action)
        {
            try
            {
                // The popup leaves the stack first; the PopupStack check keeps a second tap from
                // removing it twice.
                if (PopupNavigation.Instance.PopupStack.Contains(this)) await PopupNavigation.Instance.RemovePageAsync(this);
                // The local copy stops a Dispose that runs during the await above from nulling the
                // event between the check and the call.
                var handler = PopupCommand;
                if (handler == null) return;
                // Fold needs no table or user; check is sent with the user's email and the TableId
                // set by the caller.
                if (action == "FOLD") await handler("FOLD");
                else await handler("CHECK", App.objMainUserViewModel.UserEmail, TableId);
            }
            catch (Exception ex)
            {
                // A failed removal or command is only logged; the user is shown nothing.
                ModCommon.TraceLog("Error FoldCheckPopup-Choose " + ex.Message);
            }
        }

        public void Dispose()
        {
            PopupCommand = null;
        }
    }
}
