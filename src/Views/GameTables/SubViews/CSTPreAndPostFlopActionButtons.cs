/*
 * Drives one bet-or-raise button from the table's UpdatePlayerControl commands. "ACTION" sets the
 * button's type and starting amount and passes the upper and lower limits to subscribers of the
 * two calculation events, while "HIDECONTROL" hides the grid. The bet bar then feeds amounts back
 * through the public Assign and Update methods, and a tap hides the grid and forwards the button's
 * type and value. SetBaseTableEvent must be called once per table for the commands to arrive, and
 * SetIsTourney before the first ACTION so amounts are formatted correctly.
 */
using System;
using System.Globalization;
using BriteNo.UtilityClasses;
using Xamarin.Forms;

namespace BriteNo.Views.GameTables.SubViews
{
    /// <summary>
    /// The bet/raise button that goes with the bet bar. On the table's "ACTION" command with a
    /// bet or raise open (its amounts "to call,smallest,most") it shows the smallest amount and
    /// hands the range to the bet bar (OnCalculateBetAmount / OnCalculateBetAmountForAllIn); the
    /// bar's amount comes back through BetBar_UpdateButtonValue and AssignBetValue/AssignRaiseValue.
    /// A tap raises OnButtonClickEventNew with BET or RAISE and the amount.
    /// </summary>
    public class CSTPreAndPostFlopActionButtons : Grid, IDisposable
    {
        readonly CSTCustomActButton btnBetRaise;
        bool IsTourney;

        public event ButtonClickDelegate OnButtonClickEventNew;
        public event ButtonClickDelegate OnCalculateBetAmount;
        public event ButtonClickDelegate OnCalculateBetAmountForAllIn;

        public CSTPreAndPostFlopActionButtons()
        {
            btnBetRaise = new CSTCustomActButton { StyleId = "btnBetBar", ImageSource = "ActionBtn_Green.png", ButtonType = "BET", HorizontalOptions = LayoutOptions.End };
            // The grid hides itself before forwarding the tap, so the button cannot be pressed
            // again until the next "ACTION" shows it.
            btnBetRaise.OnButtonClickClicked += (type, value) =>
            {
                IsVisible = false;
                OnButtonClickEventNew?.Invoke(type, value);
            };
            Children.Add(btnBetRaise);
        }

        public void SetIsTourney(bool isTourney) => IsTourney = isTourney;

        public void SetBaseTableEvent(BaseGameTable baseGameTable)
        {
            // Table commands can arrive off the UI thread, and the handler changes views, so it is
            // queued onto the main thread.
            baseGameTable.UpdatePlayerControl += e => Device.BeginInvokeOnMainThread(() => BaseGameTable_UpdatePlayerControl(e));
        }

        /// <summary>
        /// Tournament chips show as whole numbers in invariant format, e.g. 1500.6 gives "1501";
        /// cash amounts go through ModCommon.ToKMB.
        /// </summary>
        string Amount(double value) => IsTourney ? value.ToString("0", CultureInfo.InvariantCulture) : ModCommon.ToKMB(value);

        void BaseGameTable_UpdatePlayerControl(CmdEventArgs e)
        {
            try
            {
                switch (e.command)
                {
                    case "ACTION":
                        string actions = e.objCommandDetails[0];
                        // The action string is stored on the button before the check below, so it
                        // is updated even when the grid ends up hidden.
                        btnBetRaise.ActionButtons = actions;
                        if (!actions.Contains("B") && !actions.Contains("R"))
                        {
                            IsVisible = false;
                            break;
                        }
                        string[] values = e.objCommandDetails[1].Split(',');
                        // With "to call,smallest,most" such as "100,200,5000", index 1 gives 200
                        // and the last gives 5000; a single value such as "300" is both the
                        // smallest and the most.
                        double smallest = Convert.ToDouble(values[Math.Min(1, values.Length - 1)], CultureInfo.InvariantCulture);
                        double most = Convert.ToDouble(values[values.Length - 1], CultureInfo.InvariantCulture);
                        // When both B and R are present, B wins and the button becomes a bet.
                        btnBetRaise.ButtonType = actions.Contains("B") ? "BET" : "RAISE";
                        SetButton(smallest, App.translateExtension.TranslateTextValue(btnBetRaise.ButtonType == "BET" ? "lblBet" : "lblRaise"));
                        IsVisible = true;
                        // The bar receives the all-in limit before the smallest amount.
                        OnCalculateBetAmountForAllIn?.Invoke(actions, most);
                        OnCalculateBetAmount?.Invoke(actions, smallest);
                        break;
                    case "HIDECONTROL":
                        IsVisible = false;
                        break;
                }
            }
            catch (Exception ex)
            {
                // A missing detail or an unparsable number lands here; it is logged and the button
                // keeps whatever state it had reached.
                ModCommon.TraceLog("Error CSTPreAndPostFlopActionButtons-BaseGameTable_UpdatePlayerControl " + ex.Message);
            }
        }

        void SetButton(double value, string text)
        {
            btnBetRaise.ButtonValue = value;
            btnBetRaise.ButtonText = text + " " + Amount(value);
        }

        /// <summary>The bet bar moved: the button takes its amount.</summary>
        public void BetBar_UpdateButtonValue(string ActionType, float value)
        {
            try
            {
                // Only the stored amount changes; the label keeps the text from the last SetButton
                // until AssignBetValue or AssignRaiseValue runs.
                if (ActionType != null && (ActionType.Contains("B") || ActionType.Contains("R")))
                    btnBetRaise.ButtonValue = value;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error CSTPreAndPostFlopActionButtons-BetBar_UpdateButtonValue " + ex.Message);
            }
        }

        public void AssignBetValue(double value, string buttonText)
        {
            // An amount meant for the other button type is ignored, so a bet label is never
            // overwritten by a raise amount, or the reverse.
            if (btnBetRaise.ButtonType == "BET") SetButton(value, buttonText);
        }

        public void AssignRaiseValue(double value, string buttonText)
        {
            if (btnBetRaise.ButtonType == "RAISE") SetButton(value, buttonText);
        }

        public void Dispose()
        {
            // Drops every subscriber of the three events in one statement.
            OnButtonClickEventNew = OnCalculateBetAmount = OnCalculateBetAmountForAllIn = null;
        }
    }
}
