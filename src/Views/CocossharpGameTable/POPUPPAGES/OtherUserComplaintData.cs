/*
 * Lets the user report another player. The constructor keeps the reported player's name and id and
 * builds a picker of four fixed complaint types plus a free-text editor. OnSubmit sends both, with
 * the reporter's id and SkinID taken from App.objMainUserViewModel at send time, to
 * "SaveOtherUserComplaint". The popup closes on cancel or when the reply is exactly "true".
 * Tapping outside does not close it.
 */
using System;
using System.Linq;
using BriteNo.Models;
using BriteNo.UtilityClasses;
using BriteNo.WebCall;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace BriteNo.Views.CocossharpGameTable.POPUPPAGES
{
    /// <summary>
    /// Report abuse from the other player's profile at the table: the user picks what happened,
    /// writes a line, and the report goes to the web API (SaveOtherUserComplaint).
    /// </summary>
    public class OtherUserComplaintData : PopupPage
    {
        /// <summary>
        /// The reported player's name and id, fixed at construction and sent as ComplaintUserName
        /// and ComplaintUserId.
        /// </summary>
        readonly string UserName;
        readonly int UserId;
        readonly Picker ComplaintType;
        readonly Editor ComplaintText;

        public OtherUserComplaintData(string userName, int userId)
        {
            UserName = userName;
            UserId = userId;
            BackgroundColor = Color.FromHex("#9907080A");
            // A tap outside does not close the popup, so it is left through submit, cancel or a
            // successful send.
            CloseWhenBackgroundIsClicked = false;
            // The items are fixed English strings and are sent as they are. Index 0 is
            // preselected, so a type is chosen even if the user never opens the picker.
            ComplaintType = new Picker { StyleId = "ComplaintType", TextColor = Color.White, ItemsSource = new[] { "Abusive chat", "Cheating", "Collusion", "Other" }, SelectedIndex = 0 };
            // The message is capped at 250 characters by the editor itself.
            ComplaintText = new Editor { StyleId = "ComplaintText", TextColor = Color.White, HeightRequest = 100, MaxLength = 250 };
            var submit = new Button { StyleId = "btnSubmitComplaint", Text = App.translateExtension.TranslateTextValue("LblSubmitButton") };
            submit.Clicked += OnSubmit;
            var cancel = new Button { StyleId = "btnCancelComplaint", Text = App.translateExtension.TranslateTextValue("LblCancel") };
            cancel.Clicked += (s, e) => Close();
            Content = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(20),
                Padding = new Thickness(10),
                BackgroundColor = Color.FromHex("#191919"),
                Children =
                {
                    new Label { Text = App.translateExtension.TranslateTextValue("lblReportPlayer"), TextColor = Color.White, FontSize = App.DefaultFontSize18, HorizontalOptions = LayoutOptions.Center },
                    new Label { StyleId = "lblComplaintUser", Text = userName, TextColor = Color.White, HorizontalOptions = LayoutOptions.Center },
                    ComplaintType,
                    ComplaintText,
                    new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.Center, Children = { submit, cancel } },
                }
            };
        }

        /// <summary>
        /// An async void event handler, so every exception is caught here; none would reach the
        /// caller.
        /// </summary>
        async void OnSubmit(object sender, EventArgs e)
        {
            try
            {
                // UserId is the reporter, taken from the signed-in user; ComplaintUserId is the
                // player being reported.
                string result = await WebServiceCall.GetDataFromAPI("SaveOtherUserComplaint", new OtherUserComplaint
                {
                    UserId = App.objMainUserViewModel.UserId,
                    ComplaintUserId = UserId,
                    ComplaintUserName = UserName,
                    ComplaintType = Convert.ToString(ComplaintType.SelectedItem),
                    Message = ComplaintText.Text ?? "",
                    SkinID = App.objMainUserViewModel.SkinID,
                });
                // Any reply other than exactly "true" shows the generic error toast and leaves the
                // popup open, with its text kept for another try.
                CustomToast.ShortMessage(result == "true" ? App.translateExtension.TranslateTextValue("lblComplaintSent") : App.translateExtension.TranslateTextValue("TMsgSomethingWrong"));
                if (result == "true") Close();
            }
            catch (Exception ex)
            {
                // A failed call only logs; no toast is shown and the popup stays open.
                ModCommon.TraceLog("Error OtherUserComplaintData-OnSubmit " + ex.Message);
            }
        }

        /// <summary>
        /// Removes the page only while it is on the popup stack; the removal task is not awaited.
        /// </summary>
        void Close()
        {
            if (PopupNavigation.Instance.PopupStack.Contains(this)) PopupNavigation.Instance.RemovePageAsync(this);
        }
    }
}
