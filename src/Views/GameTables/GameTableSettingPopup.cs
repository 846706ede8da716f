/*
 * Shows a modal panel of check boxes for the table's play settings, with each box's state held in
 * a property. Check routes every box's taps to OnCheckedChanged. That method updates the property
 * and, for every box except auto-reload, the stored setting too. It then raises OnButtonClickEvent
 * with the box id and 1 or 0. The OK button removes the page only while it is on the popup stack,
 * and Dispose drops all subscribers.
 */
using System;
using System.Linq;
using BriteNo.UtilityClasses;
using BriteNo.Views.GameTables.SubViews;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace BriteNo.Views.GameTables
{
    /// <summary>
    /// The table's own settings from its menu: auto-muck, auto-post blinds, auto-reload of the
    /// credit (cash tables; a tournament has none) and vibration on turn. Each change is kept in the phone's settings and
    /// raised through OnButtonClickEvent, on which the table sends its settings to the server.
    /// </summary>
    public class GameTableSettingPopup : PopupPage, IDisposable
    {
        /// <summary>
        /// These initializers read the stored settings once, when the popup is constructed.
        /// </summary>
        public bool AUTOMUCK { get; private set; } = SettingsImplementationChanges.AUTOMUCK;
        public bool IsAutopPostBlind { get; private set; } = SettingsImplementationChanges.IsAutopPostBlind;
        /// <summary>
        /// Starts false and is held only in this popup, never in the stored settings.
        /// </summary>
        public bool IsAutoReloadCredit { get; private set; }
        public bool IsVibrationOnturn { get; private set; } = SettingsImplementationChanges.IsYourTurn;
        public event ButtonClickDelegate OnButtonClickEvent;

        public GameTableSettingPopup(bool IsRITTable, bool IsTourney)
        {
            // Eight-digit hex is ARGB, so the backdrop is a partly see-through tint.
            BackgroundColor = Color.FromHex("#9907080A");
            var list = new StackLayout { VerticalOptions = LayoutOptions.Center, Margin = new Thickness(20), Padding = new Thickness(10), BackgroundColor = Color.FromHex("#191919") };
            list.Children.Add(new Label { Text = App.translateExtension.TranslateTextValue("lblSettings"), TextColor = Color.White, FontSize = App.DefaultFontSize18, HorizontalOptions = LayoutOptions.Center });
            list.Children.Add(Check("AUTOMUCK", "lblAutoMuck", AUTOMUCK));
            list.Children.Add(Check("AUTOPOSTBLIND", "lblAutoPostBlind", IsAutopPostBlind));
            // Tournament tables get no auto-reload box, so the AUTORELOAD id is never raised
            // there.
            if (!IsTourney) list.Children.Add(Check("AUTORELOAD", "lblAutoReload", IsAutoReloadCredit));
            list.Children.Add(Check("VIBRATION", "lblVibrationOnTurn", IsVibrationOnturn));
            var close = new Button { StyleId = "btnCloseTableSetting", Text = App.translateExtension.TranslateTextValue("lblOK") };
            // Checking the stack first means only a page that is still shown gets removed. The
            // removal isn't awaited.
            close.Clicked += (s, e) => { if (PopupNavigation.Instance.PopupStack.Contains(this)) PopupNavigation.Instance.RemovePageAsync(this); };
            list.Children.Add(close);
            Content = list;
        }

        CSTCheckBox Check(string id, string textKey, bool isChecked)
        {
            var box = new CSTCheckBox { StyleId = "chk" + id, CheckText = App.translateExtension.TranslateTextValue(textKey), IsChecked = isChecked };
            // This id comes back through OnCheckedChanged and picks the switch case below.
            box.SetValue(CSTCheckBox.CheckIDProperty, id);
            box.OnCheckedChanged += OnCheckedChanged;
            return box;
        }

        void OnCheckedChanged(string id, bool value)
        {
            try
            {
                switch (id)
                {
                    // The chained assignment writes the value to the stored setting and to the
                    // property in one step.
                    case "AUTOMUCK": AUTOMUCK = SettingsImplementationChanges.AUTOMUCK = value; break;
                    case "AUTOPOSTBLIND": IsAutopPostBlind = SettingsImplementationChanges.IsAutopPostBlind = value; break;
                    case "AUTORELOAD": IsAutoReloadCredit = value; break;
                    case "VIBRATION": IsVibrationOnturn = SettingsImplementationChanges.IsYourTurn = value; break;
                }
                // Raised for every id, including ones the switch doesn't match. True becomes 1 and
                // false 0, so unticking auto-muck sends ("AUTOMUCK", 0).
                OnButtonClickEvent?.Invoke(id, value ? 1 : 0);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameTableSettingPopup-OnCheckedChanged " + ex.Message);
            }
        }

        public void Dispose()
        {
            OnButtonClickEvent = null;
        }
    }
}
