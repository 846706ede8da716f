/*
 * Shows a tournament rebuy or add-on offer with a countdown, and passes the player's choice on as
 * a command. LoadTourneyAddonRebuyInfo picks a layout by matching HeaderText, fills the labels,
 * seeds the remaining time in tint and starts a one-second timer. Each tick, UpdateTime moves to
 * the main thread, counts down, refreshes TimerCount and closes the popup at zero. The button
 * handlers raise PopupCommand with a one-element string array, and all of them except Deposit then
 * call ClosePopup. ClosePopup stops the timer and sets it to null, and the next load creates a new
 * one, so the same view can be shown again.
 */
using System;
using System.Timers;
using BriteNo.Models;
using BriteNo.UtilityClasses;
using BriteNo.Views.CocossharpGameTable.POPUPPAGES;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BriteNo.Views.GameTables.SubViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TourneyAddOnRebuyView : ContentView
    {
        /// <summary>
        /// Remaining countdown time: seeded by LoadTourneyAddonRebuyInfo and reduced by one second
        /// on each UpdateTime tick.
        /// </summary>
        TimeSpan tint;
        /// <summary>
        /// These bindable properties back the XAML bindings, which resolve against the view itself
        /// because BindingContext is the view. Their defaults are "0", false and a 0.5 opacity.
        /// </summary>
        public static readonly BindableProperty TimerCountProperty = BindableProperty.Create("TimerCount", typeof(string), typeof(TourneyAddOnRebuyView), "0");
        public static readonly BindableProperty IsVisibleRebuyProperty = BindableProperty.Create("IsVisibleRebuy", typeof(bool), typeof(TourneyAddOnRebuyView), false);
        public static readonly BindableProperty IsVisibleRebuy2Property = BindableProperty.Create("IsVisibleRebuy2", typeof(bool), typeof(TourneyAddOnRebuyView), false);
        public static readonly BindableProperty IsVisibleAddOnProperty = BindableProperty.Create("IsVisibleAddOn", typeof(bool), typeof(TourneyAddOnRebuyView), false);
        public static readonly BindableProperty IsEnableRebuy1Property = BindableProperty.Create("IsEnableRebuy1", typeof(bool), typeof(TourneyAddOnRebuyView), false);
        public static readonly BindableProperty IsEnableRebuy2Property = BindableProperty.Create("IsEnableRebuy2", typeof(bool), typeof(TourneyAddOnRebuyView), false);
        /// <summary>
        /// A 0.5 opacity dims the second rebuy button when only one rebuy is offered. The rebuy
        /// layout sets it to 1 when a second rebuy is allowed.
        /// </summary>
        public static readonly BindableProperty Rebuy2OpacityProperty = BindableProperty.Create("Rebuy2Opacity", typeof(double), typeof(TourneyAddOnRebuyView), 0.5);

        public string TimerCount { get { return (string)GetValue(TimerCountProperty); } set { SetValue(TimerCountProperty, value); } }
        public bool IsVisibleRebuy { get { return (bool)GetValue(IsVisibleRebuyProperty); } set { SetValue(IsVisibleRebuyProperty, value); } }
        public bool IsVisibleRebuy2 { get { return (bool)GetValue(IsVisibleRebuy2Property); } set { SetValue(IsVisibleRebuy2Property, value); } }
        public bool IsVisibleAddOn { get { return (bool)GetValue(IsVisibleAddOnProperty); } set { SetValue(IsVisibleAddOnProperty, value); } }
        public bool IsEnableRebuy1 { get { return (bool)GetValue(IsEnableRebuy1Property); } set { SetValue(IsEnableRebuy1Property, value); } }
        public bool IsEnableRebuy2 { get { return (bool)GetValue(IsEnableRebuy2Property); } set { SetValue(IsEnableRebuy2Property, value); } }
        public double Rebuy2Opacity { get { return (double)GetValue(Rebuy2OpacityProperty); } set { SetValue(Rebuy2OpacityProperty, value); } }

        public event PopupCommandDelegate PopupCommand;
        /// <summary>
        /// Replaced on each load; UpdateTime and OnBtnAddOn read whatever data was loaded last.
        /// </summary>
        public TournamentRebuyAddOnData ObjTourneyRebuyData = new TournamentRebuyAddOnData();
        CurrencyConverter ObjCurrencyConverter = new CurrencyConverter();
        /// <summary>
        /// A System.Timers.Timer raises Elapsed off the UI thread, so UpdateTime marshals its work
        /// to the main thread. ClosePopup sets this field to null and the next load recreates it.
        /// </summary>
        Timer _timer = new Timer();
        public TourneyAddOnRebuyView()
        {
            try
            {
                this.BindingContext = this;
                this.InitializeComponent();
                IsVisibleRebuy = false;
                IsVisibleAddOn = false;
                IsVisibleRebuy2 = false;
            }
            catch (Exception e)
            {
                ModCommon.TraceLog("Error TourneyAddOnRebuyView InitializeComponent : " + e.Message.ToString());
            }
        }

        /// <summary>
        /// Runs everything inside BeginInvokeOnMainThread. The outer try only covers scheduling
        /// that work, while the inner try catches errors from the label updates and parsing.
        /// </summary>
        public void LoadTourneyAddonRebuyInfo(TournamentRebuyAddOnData ObjTempDataData)
        {
            try
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    try
                    {
                        // Hides all three sections first, so a header that matches neither branch
                        // leaves nothing shown.
                        IsVisibleRebuy = false;
                        IsVisibleRebuy2 = false;
                        IsVisibleAddOn = false;

                        ObjTourneyRebuyData = ObjTempDataData;
                        if (_timer == null)
                        {
                            _timer = new Timer();
                        }
                        // Initial text has no space before the suffix: a TotalTime of "30" shows
                        // "30seg" unless Lang is "es". Later ticks insert a space.
                        TimerCount = string.Format("{0}" + (SettingsImplementationChanges.Lang == "es" ? "sec" : "seg"), ObjTourneyRebuyData.TotalTime);
                        TimeSpan tsemp = new TimeSpan();
                        // The rebuy layout is chosen when HeaderText equals the translated
                        // "lblRebuyHeader" text; the add-on layout is chosen on the literal "ADD
                        // ON". With any other header, tsemp stays zero.
                        if (ObjTourneyRebuyData.HeaderText == App.translateExtension.TranslateTextValue("lblRebuyHeader"))
                        {
                            IsVisibleRebuy = true;
                            IsVisibleRebuy2 = true;
                            lblDeactivateRebuyMsg.IsVisible = false;
                            IsEnableRebuy1 = true;
                            IsEnableRebuy2 = true;
                            Rebuy2Opacity = 1;
                            // With a single rebuy, the second button is hidden, disabled and
                            // dimmed.
                            if (!ObjTourneyRebuyData.IsTwiseRebuy)
                            {
                                IsVisibleRebuy2 = false;
                                IsEnableRebuy2 = false;
                                Rebuy2Opacity = 0.5;
                            }
                            lblTourneyPopupHeader.Text = ObjTourneyRebuyData.HeaderText;
                            lblEligibleBalanceValue.Text = (string)ObjCurrencyConverter.Convert(ObjTourneyRebuyData.EligibleBalance, typeof(string), null, App.CustCultureInfo);
                            // RubuyCost is split on '+', and the first and last parts are
                            // formatted without a symbol, joined with " + ", with the currency
                            // symbol appended. For "10+2" that gives "10 + 2" plus the symbol.
                            // Without a '+', both parts are the same string, so "10" shows as "10
                            // + 10". A non-numeric part throws, so the inner catch logs it and the
                            // timer is not started.
                            string[] rebuyCostParts = ObjTourneyRebuyData.RubuyCost.Split('+');
                            lblRebuyCostValue.Text = (string)ObjCurrencyConverter.Convert(Convert.ToDouble(rebuyCostParts[0]), typeof(string), "WithoutSymbol", App.CustCultureInfo) + " + " + (string)ObjCurrencyConverter.Convert(Convert.ToDouble(rebuyCostParts[rebuyCostParts.Length - 1]), typeof(string), "WithoutSymbol", App.CustCultureInfo) + App.CurrencySymbol;
                            lblChipsToAddValue.Text = ObjTourneyRebuyData.ChipsToAdded;
                            lblTotalRebuyValue.Text = (string)ObjCurrencyConverter.Convert(ObjTourneyRebuyData.TotalRebuys, typeof(string), null, App.CustCultureInfo);
                            // Deactivation overrides the enables set above. The buttons stay
                            // visible but disabled, and the message is shown.
                            if (ObjTourneyRebuyData.IsDeactivateRebuy)
                            {
                                lblDeactivateRebuyMsg.IsVisible = true;
                                IsEnableRebuy1 = false;
                                IsEnableRebuy2 = false;
                            }
                           tsemp = TimeSpan.FromSeconds(Convert.ToInt32(ObjTourneyRebuyData.TotalTime));
                        }
                        else if (ObjTourneyRebuyData.HeaderText == "ADD ON")
                        {
                            IsVisibleAddOn = true;
                            lblTourneyPopupHeader.Text = ObjTourneyRebuyData.HeaderText;
                            lblMessage.Text = App.translateExtension.TranslateTextValue("addonmsg1") + (string)ObjCurrencyConverter.Convert(ObjTourneyRebuyData.AddOnChips, typeof(string), "WithoutSymbol", App.CustCultureInfo) + " " + App.translateExtension.TranslateTextValue("addonmsg2") + " " + (string)ObjCurrencyConverter.Convert(ObjTourneyRebuyData.AddOnAmount, typeof(string), null, App.CustCultureInfo) + "?";
                          tsemp = TimeSpan.FromSeconds(Convert.ToInt32(ObjTourneyRebuyData.TotalTime));
                        }
                        // The round trip through "hh:mm:ss" keeps only the hours, minutes and
                        // seconds. For 90 seconds it yields "00:01:30", giving 1 min 30 s, while
                        // whole days are dropped.
                        String str = tsemp.ToString(@"hh\:mm\:ss");
                        tint = TimeSpan.ParseExact(str, @"hh\:mm\:ss", System.Globalization.CultureInfo.InvariantCulture);
                       _timer.Interval = 1000;
                        // Removing the handler before adding it stops repeated loads on the same
                        // timer instance from firing UpdateTime more than once per tick.
                        _timer.Elapsed -= UpdateTime;
                        _timer.Elapsed += UpdateTime;
                        _timer.Start();
                    }
                    catch (Exception ex)
                    {
                        ModCommon.TraceLog("Error TourneyAddOnRebuyView " + ex.Message.ToString());
                    }

                });
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The time is reduced before it is displayed, so the first tick of a 90-second add-on
        /// shows "01:29 seg". The rebuy layout shows only the seconds component ("ss", 0–59), and
        /// the add-on layout shows "mm:ss".
        /// </summary>
        private void UpdateTime(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    tint = tint.Subtract(TimeSpan.FromSeconds(1)); 
                    if (ObjTourneyRebuyData.HeaderText == App.translateExtension.TranslateTextValue("lblRebuyHeader"))
                        TimerCount = tint.ToString(@"ss") + (SettingsImplementationChanges.Lang == "es" ? " sec" : " seg");
                    else
                        TimerCount = tint.ToString(@"mm\:ss") + (SettingsImplementationChanges.Lang == "es" ? " sec" : " seg");

                    // Only the minutes and seconds components are tested. The countdown ends when
                    // both reach zero after a decrement, and this check then hides the view.
                    if (tint.Minutes == 0 && tint.Seconds == 0)
                    {
                        ClosePopup();
                    }
                }
                catch (Exception er)
                {
                    ModCommon.TraceLog("Error TourneyAddOnRebuyView-UpdateTime " + er.Message.ToString());
                }
            });
        }

        /// <summary>
        /// Sends "REBUYBREAK1" to any subscriber and then closes. With no subscriber, the
        /// null-conditional call skips the send and only closes.
        /// </summary>
        private void OnBtnRebuy1(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            try
            {
                string[] comdArr = new string[] { "REBUYBREAK1" };
                PopupCommand?.Invoke(comdArr);
                ClosePopup();
            }
            catch (Exception er)
            {
                ModCommon.TraceLog("Error TourneyAddOnRebuyView-OnBtnRebuy1 " + er.Message.ToString());
            }
        }

        /// <summary>
        /// Same as the first rebuy handler, but sends "REBUYBREAK2".
        /// </summary>
        private void OnBtnRebuy2(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            try
            {
                string[] comdArr = new string[] { "REBUYBREAK2" };
                PopupCommand?.Invoke(comdArr);
                ClosePopup();
            }
            catch (Exception er)
            {
                ModCommon.TraceLog("Error TourneyAddOnRebuyView-OnBtnRebuy2 " + er.Message.ToString());
            }
        }
        private void OnBtnAddOn(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            try
            {
                // The add-on is sent only if the player's chips cover AddOnAmount. Otherwise a
                // toast is shown and the popup stays open with its timer still running.
                if (App.objMainUserViewModel.PlayerChip >= Convert.ToDouble(ObjTourneyRebuyData.AddOnAmount))
                {
                    string[] comdArr = new string[] { "ADDON" };
                    PopupCommand?.Invoke(comdArr);
                    ClosePopup();
                }
                else
                    CustomToast.ShortMessage(App.translateExtension.TranslateTextValue("TMsgTourChipsNotAvalibleForAddon"));
            }
            catch (Exception er)
            {
                ModCommon.TraceLog("Error TourneyAddOnRebuyView-OnBtnAddOn " + er.Message.ToString());
            }
        }
        /// <summary>
        /// Leaves the popup open and its countdown running, and sets isBackBtnVisible before
        /// raising "DEPOSIT".
        /// </summary>
        private void OnBtnDeposit(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            try
            {
                App.objMainUserViewModel.isBackBtnVisible = true;
                string[] comdArr = new string[] { "DEPOSIT" };
                PopupCommand?.Invoke(comdArr);
            }
            catch (Exception er)
            {
                ModCommon.TraceLog("Error TourneyAddOnRebuyView-OnBtnDeposit " + er.Message.ToString());
            }
        }
        private void OnBtnClosePopup(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            try
            {
                ClosePopup();
            }
            catch (Exception er)
            {
                ModCommon.TraceLog("Error TourneyAddOnRebuyView-OnBtnClosePopup " + er.Message.ToString());
            }
        }

        /// <summary>
        /// Marshalled to the main thread, so it can be called from the timer path as well as from
        /// touch handlers. It hides the view, stops the timer and drops it.
        /// </summary>
        public void ClosePopup()
        {
            try
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    try
                    {
                        this.IsVisible = false;
                        if (_timer != null)
                            _timer.Stop();
                        // Setting the field to null makes the next LoadTourneyAddonRebuyInfo build
                        // a new Timer, which starts with no Elapsed subscriptions.
                        _timer = null;
                    }
                    catch (Exception e)
                    {
                        ModCommon.TraceLog("Error TourneyAddOnRebuyView-ClosePopup INNER " + e.Message.ToString());
                    }
                });
            }
            catch (Exception e)
            {
                ModCommon.TraceLog("Error TourneyAddOnRebuyView-ClosePopup " + e.Message.ToString());
            }
        }
    }
}
