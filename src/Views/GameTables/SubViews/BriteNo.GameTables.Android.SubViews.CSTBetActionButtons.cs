/*
 * Builds a horizontal row of three preset pot-bet buttons and one main bet button, and turns their
 * taps and table updates into bet values and events. AddBETActionButtons must run first, because
 * btnBetA and the pot buttons exist only after it. Pot-button taps go to OnPotButtonClickEvent,
 * carrying the button's preset text. Main-button taps go through OnButtonClickClicked to
 * OnButtonClickEvent. After SetBaseTableEvent hooks a table, each ACTION update stores the
 * allowed-actions code on btnBetA and, for the code F,K,B, its first listed amount;
 * BetBar_UpdateButtonValue applies a bet bar value by the same code table.
 */
using System;
using System.Threading.Tasks;

using Xamarin.Forms;

using BriteNo.Models;
using BriteNo.UtilityClasses;

namespace BriteNo.Views.GameTables.SubViews
{
    public class CSTBetActionButtons : Grid, IDisposable
    {
        ActionButtonVisibleConverter ObjConverter = new ActionButtonVisibleConverter();
        /// <summary>
        /// Preset labels are read from SettingsImplementationChanges when the control is created.
        /// The click lambdas read these fields at tap time, so reassigning one after
        /// AddBETActionButtons changes what is sent but not the label shown.
        /// </summary>
        public string BetButtonOne = SettingsImplementationChanges.ActionBtnBetValueInPot1;
        public string BetButtonTwo = SettingsImplementationChanges.ActionBtnBetValueInPot2;
        public string BetButtonThree = SettingsImplementationChanges.ActionBtnBetValueInPot3;
        private StackLayout BETACTIONSTACK;
        private CSTCustomButton btn1Pot2, btn2Pot3, btnPot;

        public CSTCustomActButton btnBetA;
        /// <summary>
        /// True only when the last main-button click reported FOLD; any other type resets it to
        /// false.
        /// </summary>
        public Boolean IsFoldPopupShow;
        GameTableDetail gameTableDetail = new GameTableDetail();
        private CSTGameTableBetBarControl CSTGameTableBetBarControl = new CSTGameTableBetBarControl();


        public CSTBetActionButtons()
        {
            this.Margin = new Thickness(5, 5, 5, 5);
            this.HorizontalOptions = LayoutOptions.FillAndExpand;
        }


        /// <summary>
        /// Before AddBETActionButtons has created the main button, this call does nothing.
        /// </summary>
        public void AssignBetValue(double value, string buttonText)
        {
            try
            {

                if (btnBetA != null)
                {
                    btnBetA.ButtonValue = value;
                    btnBetA.ButtonText = buttonText;
                }
            }
            catch (Exception ea)
            {
                ModCommon.TraceLog(string.Format("Error , AssignBetValue ErrorMsg={0} , StackStrace = {1} ", ea.Message.ToString(), ea.StackTrace));
            }

        }

        /// <summary>
        /// Creates new controls on every call and adds another stack to the grid, so a second call
        /// leaves two stacks and repoints the fields to the newest buttons.
        /// </summary>
        public void AddBETActionButtons()
        {
            BETACTIONSTACK = new StackLayout()
            {
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Start,

            };

            btn1Pot2 = new CSTCustomButton()
            {
                ImageSource = "btngreen.png",
                ButtonText = BetButtonOne,
                ButtonType = "FOLD",
                WidthRequest = 100,
                HeightRequest = 44,
            };
            this.BETACTIONSTACK.Children.Add(btn1Pot2);
            // The handler drops the click's own type argument and forwards the preset text in its
            // place, with the clicked value.
            btn1Pot2.OnButtonClickClicked += (obj, obj2) =>
            {
                OnPotButtonClickClicked(BetButtonOne, obj2);
            };

            btn2Pot3 = new CSTCustomButton()
            {
                ImageSource = "btngreen.png",
                ButtonText = BetButtonTwo,
                ButtonType = "BET",
                WidthRequest = 100,
                HeightRequest = 44,
            };
            this.BETACTIONSTACK.Children.Add(btn2Pot3);
            btn2Pot3.OnButtonClickClicked += (obj, obj2) =>
            {
                OnPotButtonClickClicked(BetButtonTwo, obj2);
            };

            btnPot = new CSTCustomButton()
            {
                ImageSource = "btngreen.png",
                ButtonType = "BET",
                ButtonText = BetButtonThree,
                WidthRequest = 100,
                HeightRequest = 44
            };
            this.BETACTIONSTACK.Children.Add(btnPot);
            btnPot.OnButtonClickClicked += (obj, obj2) =>
            {
                OnPotButtonClickClicked(BetButtonThree, obj2);
            };


            // The size is given in pixels and divided by App.DSF; for example, a DSF of 2 requests
            // 130 by 55.
            btnBetA = new CSTCustomActButton()
            {
                ImageSource = "ActionBtn_Green.png",
                ButtonText = "Bet",
                ButtonType = "BET",
                WidthRequest = 260 / App.DSF,
                HeightRequest = 110 / App.DSF
            };
            btnBetA.OnButtonClickClicked += (obj, obj2) =>
            {
                OnButtonClickClicked(obj, obj2);
            };
            this.BETACTIONSTACK.Children.Add(btnBetA);

            this.Children.Add(this.BETACTIONSTACK);
        }

        public event ButtonClickDelegate OnButtonClickEvent;
        public event ButtonClickDelegate OnPotButtonClickEvent;

        /// <summary>
        /// Records whether the click was a fold before raising OnButtonClickEvent. Invoke is called
        /// directly, so a handler must be subscribed or the click throws.
        /// </summary>
        public void OnButtonClickClicked(string ButtonType, double ButtonValue)
        {

            if (ButtonType == "FOLD")
            {
                IsFoldPopupShow = true;
            }
            else
            {
                IsFoldPopupShow = false;
            }
            this.OnButtonClickEvent.Invoke(ButtonType, ButtonValue);
        }

        /// <summary>
        /// Needs a subscriber to OnPotButtonClickEvent for the same reason as OnButtonClickClicked.
        /// </summary>
        public void OnPotButtonClickClicked(string ButtonType, double ButtonValue)
        {
            this.OnPotButtonClickEvent.Invoke(ButtonType, ButtonValue);
        }

        public static readonly BindableProperty ActionTypeProperty =
        BindableProperty.Create(propertyName: "ActionType",
                          returnType: typeof(string),
                          declaringType: typeof(CSTActionButtons),
                          defaultValue: "",
                          defaultBindingMode: BindingMode.OneWay,
                          propertyChanged: default(BindableProperty.BindingPropertyChangedDelegate));
        public string ActionType
        {
            get { return (string)GetValue(ActionTypeProperty); }
            set { SetValue(ActionTypeProperty, value); }
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Each call adds another handler and none is ever removed, so hooking the same table twice
        /// runs every update twice.
        /// </summary>
        public void SetBaseTableEvent(BaseGameTable baseGameTable)
        {
            baseGameTable.UpdatePlayerControl += async (CmdEventArgs obj) => { await this.BaseGameTable_UpdatePlayerControl(obj); };
        }

        /// <summary>
        /// Stops any running show or hide animation first; if that fails it logs and carries on. It
        /// then stores the command in ActionType, and only ACTION does more. The returned task is
        /// already complete because all the work runs synchronously.
        /// </summary>
        private Task BaseGameTable_UpdatePlayerControl(CmdEventArgs e)
        {
            try
            {
                this.AbortAnimation("SHOWACTIONBTNANIMATION");
                this.AbortAnimation("HIDEACTIONBTNANIMATION");
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog(string.Format("Error CSTActionButtons - ACTIONBTNANIMATION , ErrorMsg={0} , StackStrace = {1} ", ex.Message.ToString(), ex.StackTrace));
            }

            try
            {

                ActionType = e.command;
                switch (ActionType)
                {
                    case "ACTION":
                        if (btnBetA != null)
                        {
                            btnBetA.ActionButtons = e.objCommandDetails[0];
                        }

                        // Index and parse errors here are swallowed with no log, for example when
                        // objCommandDetails has a single entry. Example: details F,K,B and 20,40
                        // split into {20, 40} and set ButtonValue to 20. F,K,R, F,L,R and F,L
                        // leave the value alone, and any other code is only logged.
                        try
                        {
                            string[] str = e.objCommandDetails[1].Split(',');

                            switch (e.objCommandDetails[0])
                            {
                                case "F,K,R":
                                case "F,L,R":
                                case "F,L":
                                    break;
                                case "F,K,B":
                                    if (btnBetA != null)
                                    {
                                        btnBetA.ButtonValue = System.Convert.ToDouble(str[0]);
                                    }
                                    break;

                                default:
                                    ModCommon.TraceLog("No Action Buttons= " + e.objCommandDetails[0] + " " + e.objCommandDetails[1]);
                                    break;
                            }
                        }
                        catch (Exception)
                        {
                        }

                        break;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error CSTActionButtons - SetActionControl " + ActionType + " Btns= " + e.objCommandDetails[0].ToString() + ex.Message.ToString() + ex.StackTrace);
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// Uses the same code table as the update handler, for a value coming from the bet bar. If
        /// AddBETActionButtons has not run, btnBetA is null, and the throw is caught and logged.
        /// </summary>
        public void BetBar_UpdateButtonValue(string ActionType, float value)
        {
            try
            {

                switch (ActionType)
                {
                    case "F,K,R":
                    case "F,L,R":
                    case "F,L":
                        break;
                    case "F,K,B":
                        btnBetA.ButtonValue = System.Convert.ToDouble(value);
                        break;

                    default:
                        ModCommon.TraceLog("BetBar_UpdateButtonValue : " + ActionType);
                        break;
                }
            }
            catch (Exception exbet)
            {
                ModCommon.TraceLog("Error CSTBetActionButtons BetBar_UpdateButtonValue : " + exbet.Message);
            }
        }
    }
}
