/*
 * Offers fold, check-or-call and call-any as pre-chosen actions: tapping one stores it as the
 * pending choice and dims the other two, and tapping it again clears it. The "PREPLAY" command
 * relabels the buttons for the coming turn and shows the row. When the turn comes, the owner calls
 * OnButtonClickClicked, which clears the choice, hides the row and raises OnButtonClickEvent.
 * SetBaseTableEvent must be called for the commands to arrive.
 */
using System;
using System.Globalization;
using BriteNo.UtilityClasses;
using Xamarin.Forms;

namespace BriteNo.Views.GameTables.SubViews
{
    /// <summary>
    /// Choices made before the player's turn. The table's "PREPLAY" command carries the actions
    /// that will be open ("F,K": fold or check, "F,L": fold or call) and the amount to call; the
    /// player ticks one, which is kept in PreplayActionType/PreplayActionValue until his turn,
    /// when OnButtonClickClicked plays it. "HIDEPREPLAY" hides the choices.
    /// </summary>
    public class CSTPrePlayButton : StackLayout, IDisposable
    {
        /// <summary>
        /// Kept as fields so "PREPLAY" can relabel the buttons after construction.
        /// </summary>
        readonly CSTButtonBetBar btnFold, btnCheckCall, btnCallAny;

        public string PreplayActionType { get; private set; } = "";
        public double PreplayActionValue { get; private set; }
        public event ButtonClickDelegate OnButtonClickEvent;

        public CSTPrePlayButton()
        {
            Orientation = StackOrientation.Horizontal;
            HorizontalOptions = LayoutOptions.Center;
            btnFold = AddChoice("FOLD", "ActionBtn_Red.png");
            btnCheckCall = AddChoice("CHECK", "ActionBtn_Blue.png");
            btnCallAny = AddChoice("CALLANY", "ActionBtn_Green.png");
        }

        CSTButtonBetBar AddChoice(string type, string image)
        {
            var button = new CSTButtonBetBar { ButtonType = type, ImageSource = image };
            // Every tap goes to Choose along with the button itself, so the dimming knows which
            // one to leave bright.
            button.OnButtonClickClicked += (actionType, value) => Choose(button, actionType, value);
            Children.Add(button);
            return button;
        }

        void Choose(CSTButtonBetBar button, string actionType, double value)
        {
            // Choosing toggles by action type: tapping "CALL" while "CALL" is pending clears the
            // choice and resets the value to 0.
            bool same = PreplayActionType == actionType;
            PreplayActionType = same ? "" : actionType;
            PreplayActionValue = same ? 0 : value;
            // Every child is reset to full opacity; the casts hold because only the three choice
            // buttons are ever added.
            foreach (var child in Children) ((CSTButtonBetBar)child).Opacity = 1;
            if (!same) foreach (var child in Children) if (child != button) ((CSTButtonBetBar)child).Opacity = 0.5;
        }

        /// <summary>Plays the chosen action (or the one given) and clears the choice.</summary>
        public void OnButtonClickClicked(string ButtonType, double ButtonValue)
        {
            PreplayActionType = "";
            PreplayActionValue = 0;
            IsVisible = false;
            // "CALLANY" is played as an ordinary "CALL" with the amount passed in.
            OnButtonClickEvent?.Invoke(ButtonType == "CALLANY" ? "CALL" : ButtonType, ButtonValue);
        }

        public void SetBaseTableEvent(BaseGameTable baseGameTable)
        {
            baseGameTable.UpdatePlayerControl += e => Device.BeginInvokeOnMainThread(() => BaseGameTable_UpdatePlayerControl(e));
        }

        void BaseGameTable_UpdatePlayerControl(CmdEventArgs e)
        {
            try
            {
                switch (e.command)
                {
                    case "PREPLAY":
                        // The details are the open actions and the amount to call, e.g. "F,L" and
                        // "150" give a "Call 150" button with value 150, while "F,K" with any
                        // amount gives Check with value 0.
                        double toCall = Convert.ToDouble(e.objCommandDetails[1], CultureInfo.InvariantCulture);
                        bool canCheck = e.objCommandDetails[0].Contains("K");
                        btnFold.ButtonText = App.translateExtension.TranslateTextValue("lblFold");
                        btnCheckCall.ButtonType = canCheck ? "CHECK" : "CALL";
                        btnCheckCall.ButtonValue = canCheck ? 0 : toCall;
                        btnCheckCall.ButtonText = canCheck ? App.translateExtension.TranslateTextValue("lblCheck") : App.translateExtension.TranslateTextValue("lblCall") + " " + ModCommon.ToKMB(toCall);
                        btnCallAny.ButtonText = App.translateExtension.TranslateTextValue("lblCallAny");
                        // Call-any keeps the amount to call even when the middle button shows
                        // Check.
                        btnCallAny.ButtonValue = toCall;
                        // A new "PREPLAY" relabels the buttons but leaves an earlier pending
                        // choice and its dimming as they were.
                        IsVisible = true;
                        break;
                    case "HIDEPREPLAY":
                        IsVisible = false;
                        break;
                }
            }
            catch (Exception ex)
            {
                // Parse or index errors are logged, and the buttons keep their previous labels.
                ModCommon.TraceLog("Error CSTPrePlayButton-BaseGameTable_UpdatePlayerControl " + ex.Message);
            }
        }

        public void Dispose()
        {
            OnButtonClickEvent = null;
        }
    }
}
