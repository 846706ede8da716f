using System;
using BriteNo.UtilityClasses;
using Xamarin.Forms;

namespace BriteNo.Views.GameTables.SubViews
{
    /// <summary>
    /// The panel under the table when it isn't the player's turn, by ControlPNLType: "I'm back"
    /// while sitting out (BACK), "Sit out" and "Stand up" while seated (SITOUT, STANDUP), the
    /// invite button (INVITEFRIEND), or nothing. A tap raises OnButtonClickEvent with its action.
    /// </summary>
    public class CSTActionControl : StackLayout, IDisposable
    {
        readonly CSTButtonBetBar btnBack, btnSitOut, btnStandUp, btnInvite;
        GameActionPanel _ControlPNLType = GameActionPanel.HIDEPANEL;

        public event ButtonClickDelegate OnButtonClickEvent;
        public bool IsPlayerSitout { get; set; }
        public bool IsTourney { get; set; }

        public CSTActionControl()
        {
            Orientation = StackOrientation.Horizontal;
            HorizontalOptions = LayoutOptions.Center;
            btnBack = AddButton("BACK", "lblIamBack", "ActionBtn_Green.png");
            btnSitOut = AddButton("SITOUT", "lblSitOut", "ActionBtn_Blue.png");
            btnStandUp = AddButton("STANDUP", "lblStandUp", "ActionBtn_Red.png");
            btnInvite = AddButton("INVITEFRIEND", "lblInviteFriends", "ActionBtn_Blue.png");
            ControlPNLType = GameActionPanel.HIDEPANEL;
        }

        CSTButtonBetBar AddButton(string type, string textKey, string image)
        {
            var button = new CSTButtonBetBar { ButtonType = type, ButtonText = App.translateExtension.TranslateTextValue(textKey), ImageSource = image };
            button.OnButtonClickClicked += (actionType, value) => OnButtonClickEvent?.Invoke(actionType, value);
            Children.Add(button);
            return button;
        }

        public GameActionPanel ControlPNLType
        {
            get => _ControlPNLType;
            set
            {
                _ControlPNLType = value;
                if (value == GameActionPanel.IAMBACKPANEL) IsPlayerSitout = true;
                else if (value == GameActionPanel.SITBACKPANEL) IsPlayerSitout = false;
                btnBack.IsVisible = value == GameActionPanel.IAMBACKPANEL;
                btnSitOut.IsVisible = value == GameActionPanel.SITBACKPANEL && !IsTourney;
                btnStandUp.IsVisible = value == GameActionPanel.SITBACKPANEL && !IsTourney;
                btnInvite.IsVisible = value == GameActionPanel.INVITEFRIENDPANEL;
                IsVisible = value != GameActionPanel.HIDEPANEL && value != GameActionPanel.ALLINBUTTONSHOW;
            }
        }

        /// <summary>After an invitation went out the invite button is switched off (true) until the panel is shown again.</summary>
        public void OnDisableInviteFriendPanel(bool IsDisable)
        {
            btnInvite.EnableBTN = !IsDisable;
        }

        public void Dispose()
        {
            OnButtonClickEvent = null;
        }
    }
}
