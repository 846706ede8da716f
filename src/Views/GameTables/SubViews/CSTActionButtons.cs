/*
 * Shows three buttons in a three-column grid (fold, check-or-call and bet-or-raise) and fills them
 * from the table's player-control commands. SetBaseTableEvent hooks the table's
 * UpdatePlayerControl and moves each command onto the main thread before the buttons are
 * relabelled. SetIsTourney and SetSoundSettings should be called first, so that amounts and the
 * turn sound follow them. A tap on any button hides the whole grid and passes that button's type
 * and value on.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using BriteNo.UtilityClasses;
using Xamarin.Forms;

namespace BriteNo.Views.GameTables.SubViews
{
    /// <summary>
    /// The player's action buttons on his turn. The table's "ACTION" command carries the action
    /// set ("F,K,B": fold/check/bet, "F,L,R": fold/call/raise, "F,L": fold/call) and the amounts
    /// (to call, smallest bet or raise); "HIDECONTROL" hides the buttons. A tap raises
    /// OnButtonClickEvent with FOLD, CHECK, CALL, BET or RAISE and the amount.
    /// </summary>
    public class CSTActionButtons : Grid, IDisposable
    {
        /// <summary>
        /// Fold keeps its type for the control's whole life. The other two are retyped on every
        /// ACTION command.
        /// </summary>
        readonly CSTButtonBetBar btnFold, btnCheckCall, btnBetRaise;
        bool IsTourney, IsVibrationOnTurn;

        public event ButtonClickDelegate OnButtonClickEvent;

        public CSTActionButtons()
        {
            ColumnDefinitions.Add(new ColumnDefinition());
            ColumnDefinitions.Add(new ColumnDefinition());
            ColumnDefinitions.Add(new ColumnDefinition());
            btnFold = AddButton(0, "ActionBtn_Red.png", "btnFold");
            btnCheckCall = AddButton(1, "ActionBtn_Blue.png", "btnCheckCall");
            btnBetRaise = AddButton(2, "ActionBtn_Green.png", "btnBetRaise");
            btnFold.ButtonType = "FOLD";
            btnFold.ButtonText = App.translateExtension.TranslateTextValue("lblFold");
        }

        CSTButtonBetBar AddButton(int column, string image, string name)
        {
            var button = new CSTButtonBetBar { ImageSource = image, HorizontalOptions = LayoutOptions.Center, StyleId = name };
            button.OnButtonClickClicked += (type, value) =>
            {
                // Hiding the grid before raising the event keeps a second tap out until the next
                // ACTION shows it again.
                IsVisible = false;
                OnButtonClickEvent?.Invoke(type, value);
            };
            Grid.SetColumn(button, column);
            Children.Add(button);
            return button;
        }

        public void SetIsTourney(bool isTourney) => IsTourney = isTourney;

        /// <summary>Whether the turn is signalled with a sound.</summary>
        public void SetSoundSettings(bool isVibrationOnTurn) => IsVibrationOnTurn = isVibrationOnTurn;

        public void SetBaseTableEvent(BaseGameTable baseGameTable)
        {
            baseGameTable.UpdatePlayerControl += e => Device.BeginInvokeOnMainThread(() => BaseGameTable_UpdatePlayerControl(e));
        }

        /// <summary>
        /// Tournament chips show as whole numbers: 1500.4 becomes "1500" and 1500.6 becomes "1501".
        /// Cash amounts go through ModCommon.ToKMB.
        /// </summary>
        string Amount(double value) => IsTourney ? value.ToString("0", CultureInfo.InvariantCulture) : ModCommon.ToKMB(value);

        void BaseGameTable_UpdatePlayerControl(CmdEventArgs e)
        {
            try
            {
                switch (e.command)
                {
                    case "ACTION":
                        // The second detail holds comma-separated amounts, read with the invariant
                        // culture. "40,80" gives 40 to call and 80 as the smallest bet or raise,
                        // while a lone "40" uses 40 for both.
                        string[] values = e.objCommandDetails[1].Split(',');
                        double toCall = Convert.ToDouble(values[0], CultureInfo.InvariantCulture);
                        double minBet = values.Length > 1 ? Convert.ToDouble(values[1], CultureInfo.InvariantCulture) : toCall;
                        // The first detail is the action set. A K in it makes the middle button a
                        // check worth 0; otherwise it is a call worth the call amount.
                        bool canCheck = e.objCommandDetails[0].Contains("K");
                        btnCheckCall.ButtonType = canCheck ? "CHECK" : "CALL";
                        btnCheckCall.ButtonValue = canCheck ? 0 : toCall;
                        btnCheckCall.ButtonText = canCheck ? App.translateExtension.TranslateTextValue("lblCheck") : App.translateExtension.TranslateTextValue("lblCall") + " " + Amount(toCall);
                        // With neither B nor R in the set, as in "F,L", this button is hidden. Its
                        // type still falls to RAISE but isn't shown.
                        btnBetRaise.IsVisible = e.objCommandDetails[0].Contains("B") || e.objCommandDetails[0].Contains("R");
                        btnBetRaise.ButtonType = e.objCommandDetails[0].Contains("B") ? "BET" : "RAISE";
                        btnBetRaise.ButtonValue = minBet;
                        btnBetRaise.ButtonText = App.translateExtension.TranslateTextValue(btnBetRaise.ButtonType == "BET" ? "lblBet" : "lblRaise") + " " + Amount(minBet);
                        IsVisible = true;
                        // The turn flag plays the YourTurn sound effect.
                        if (IsVibrationOnTurn) AnimationCLS.PlayGameSoundEffect("YourTurn");
                        break;
                    case "HIDECONTROL":
                        IsVisible = false;
                        break;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error CSTActionButtons-BaseGameTable_UpdatePlayerControl " + e.command + " " + ex.Message);
            }
        }

        public void Dispose()
        {
            // Clears only the subscribers of the button event.
            OnButtonClickEvent = null;
        }
    }
}
