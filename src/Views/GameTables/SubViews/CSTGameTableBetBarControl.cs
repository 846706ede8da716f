using System;
using BriteNo.UtilityClasses;
using Xamarin.Forms;

namespace BriteNo.Views.GameTables.SubViews
{
    /// <summary>
    /// The bet bar beside the action buttons: a slider from the smallest bet or raise the player
    /// may make up to all he has, with − / + keys (the keypad) and an "ALL IN" mark at the top.
    /// Each change of the amount is raised by OnBetbarValueChange with the action set it is for.
    /// </summary>
    public class CSTGameTableBetBarControl : ContentView
    {
        readonly Slider slider = new Slider { Minimum = 0, Maximum = 1, HorizontalOptions = LayoutOptions.FillAndExpand };
        readonly Label amount = new Label { TextColor = Color.White, FontSize = App.DefaultFontSize14, HorizontalOptions = LayoutOptions.Center };
        readonly Label allIn = new Label { Text = "ALL IN", TextColor = Color.Gold, FontAttributes = FontAttributes.Bold, HorizontalOptions = LayoutOptions.Center, IsVisible = false };
        readonly StackLayout keypad = new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.Center };
        string actionType = "";
        double step = 1;
        GameActionPanel _AllINButtonDisplay = GameActionPanel.HIDEPANEL;

        public event Action<string, float> OnBetbarValueChange;

        public CSTGameTableBetBarControl()
        {
            var minus = new Button { Text = "−", WidthRequest = 44 };
            var plus = new Button { Text = "+", WidthRequest = 44 };
            minus.Clicked += (s, e) => slider.Value = Math.Max(slider.Minimum, slider.Value - step);
            plus.Clicked += (s, e) => slider.Value = Math.Min(slider.Maximum, slider.Value + step);
            keypad.Children.Add(minus);
            keypad.Children.Add(plus);
            slider.ValueChanged += (s, e) => ValueChanged();
            Content = new StackLayout { Children = { allIn, amount, slider, keypad } };
        }

        public bool IsVisibleKeypad { get => keypad.IsVisible; set => keypad.IsVisible = value; }

        public GameActionPanel AllINButtonDisplay
        {
            get => _AllINButtonDisplay;
            set { _AllINButtonDisplay = value; allIn.IsVisible = value == GameActionPanel.ALLINBUTTONSHOW; }
        }

        /// <summary>A new turn: the smallest amount of the action set ("F,K,B", "F,L,R", …) starts the bar.</summary>
        public void CalculateBetAmount(string ActionType, double Actionvalue)
        {
            try
            {
                actionType = ActionType;
                step = Math.Max(1, Math.Round(Actionvalue / 2));
                if (slider.Maximum < Actionvalue) slider.Maximum = Actionvalue;
                slider.Minimum = Actionvalue;
                slider.Value = Actionvalue;
                ValueChanged();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error CSTGameTableBetBarControl-CalculateBetAmount " + ex.Message);
            }
        }

        /// <summary>The most the player can put in (all his chips) ends the bar.</summary>
        public void CalculateBetAmountForAllIn(string ActionType, double Actionvalue)
        {
            try
            {
                actionType = ActionType;
                slider.Maximum = Math.Max(Actionvalue, slider.Minimum);
                ValueChanged();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error CSTGameTableBetBarControl-CalculateBetAmountForAllIn " + ex.Message);
            }
        }

        void ValueChanged()
        {
            amount.Text = ModCommon.ToKMB(Math.Round(slider.Value));
            OnBetbarValueChange?.Invoke(actionType, (float)Math.Round(slider.Value));
        }
    }
}
