/*
 * Shows a tournament deal popup with a countdown. LoadTourneyDealInfo parses a pipe-separated deal
 * string into list rows, highlights the current user's row and starts a one-second timer from the
 * remaining popup time. UpdateTime lowers the shared remaining time on each tick and closes the
 * popup when it runs out. The accept, reject and close handlers raise PopupCommand with a command
 * string and then close. ClosePopup hides the view and stops and drops the timer on the main
 * thread, so the next load creates a fresh one.
 */
using BriteNo.UtilityClasses;
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Timers;
using TouchEffect.EventArgs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BriteNo.Views.GameTables.SubViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TourneyDealDetailsView : ContentView
    {
        /// <summary>
        /// Reused across loads: it is cleared at the start of each load rather than replaced.
        /// </summary>
        ObservableCollection<DealDataClass> TourneyDealPlayerlist = new ObservableCollection<DealDataClass>();
        /// <summary>
        /// ClosePopup sets this to null, and LoadTourneyDealInfo recreates it when it is null.
        /// </summary>
        Timer DealPopupOpenTimer = new Timer();
        /// <summary>
        /// Remaining countdown time, set by LoadTourneyDealInfo and decremented by UpdateTime on
        /// the timer's thread.
        /// </summary>
        TimeSpan tint;
        #region "Property"

        public static readonly BindableProperty TimerCountProperty =
           BindableProperty.Create(nameof(TimerCount), typeof(string), typeof(TourneyDealDetailsView), "0", BindingMode.TwoWay);

        public string TimerCount
        {
            get { return (string)GetValue(TimerCountProperty); }
            set { SetValue(TimerCountProperty, value); }
        }
        public static readonly BindableProperty ReadyToDealProperty =
           BindableProperty.Create(nameof(ReadyToDeal), typeof(string), typeof(TourneyDealDetailsView), "0", BindingMode.TwoWay);

        public string ReadyToDeal
        {
            get { return (string)GetValue(ReadyToDealProperty); }
            set { SetValue(ReadyToDealProperty, value); }
        }
        #endregion

        public TourneyDealDetailsView()
        {
            // The XAML bindings to TimerCount and ReadyToDeal resolve against this view itself.
            BindingContext = this;
            InitializeComponent();
        }

        /// <summary>
        /// PopupTime and ElapsedTime are seconds. Each entry reads serial]name-payout, and the name
        /// is the part before the last '-', so names may contain hyphens: "2]Name-A-300" gives
        /// serial "2", name "Name-A" and payout "300".
        /// </summary>
        public void LoadTourneyDealInfo(string DealData,int PopupTime,int ElapsedTime)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {

                    TourneyDealPlayerlist.Clear();
                    // With an empty string the list stays cleared and ItemsSource is not
                    // reassigned.
                    if (DealData != "")
                    {
                        var DealArray = DealData.Split('|');
                        if (DealArray.Length > 0)
                        {
                            for (int i = 0; i < DealArray.Length; i++)
                            {
                                // An entry with no ']' or no '-' throws here or below, which is
                                // caught at the first catch. Rows added before it stay in the
                                // list, and ItemsSource is not set.
                                var SrNoParts = DealArray[i].Split(new[] { ']' }, 2);
                                var PayoutAt = SrNoParts[1].LastIndexOf('-');
                                var PlayerArray = new[] { SrNoParts[0], SrNoParts[1].Substring(0, PayoutAt), SrNoParts[1].Substring(PayoutAt + 1) };
                                // The name field is compared with the user's email, and a match is
                                // drawn yellow.
                                var PlayerColor = (PlayerArray[1].Trim() == App.objMainUserViewModel.UserEmail ? "#FFFF00" : "#FFFFFF");
                                TourneyDealPlayerlist.Add(new DealDataClass
                                {
                                    PlayerSrNo = PlayerArray[0].Trim(),
                                    PlayerName = PlayerArray[1].Trim(),
                                    PlayerPayout = PlayerArray[2].Trim(),
                                    PlayerColor = PlayerColor
                                });
                            }
                        }
                        TourneyDealPlayerList.ItemsSource = TourneyDealPlayerlist;
                    }
                }
                catch (Exception ex)
                {
                    ModCommon.TraceLog("Error LoadTourneyDealInfo[INNER 1]" + ex.Message.ToString()+ex.StackTrace);
                }
                try
                {
                    // Clamped so a late load never starts negative, e.g. PopupTime 30 and
                    // ElapsedTime 12 give 18.
                    var _Count = Math.Max(0, PopupTime - ElapsedTime);
                    DealPopupOpenTimer = DealPopupOpenTimer ?? new Timer();

                    TimerCount = string.Format("{0} sec", _Count);
                    // Converts the count into the starting TimeSpan, e.g. 18 becomes 00:00:18.
                    TimeSpan t = TimeSpan.FromSeconds(Convert.ToInt32(_Count));
                    string answer = t.ToString("hh\\:mm\\:ss");
                    tint = TimeSpan.ParseExact(answer, "hh\\:mm\\:ss", CultureInfo.InvariantCulture);

                    DealPopupOpenTimer.Interval = 1000;
                    // Removing the handler before adding it keeps a repeated load on the same
                    // timer from ticking twice per second.
                    DealPopupOpenTimer.Elapsed -= UpdateTime;
                    DealPopupOpenTimer.Elapsed += UpdateTime;
                    DealPopupOpenTimer.Start();
                }
                catch (Exception ex)
                {
                    ModCommon.TraceLog("Error LoadTourneyDealInfo[INNER 2]" + ex.Message.ToString() + ex.StackTrace);
                }
            });
        }
 

        private void UpdateTime(object sender, EventArgs e)
        {
            try
            {
                // Runs on the timer's thread, so the text is built here and only the property set
                // is marshalled to the main thread. For example, 00:00:18 becomes 00:00:17 and
                // shows "00:17 sec".
                tint = tint.Subtract(TimeSpan.FromSeconds(1));
                var CountText = tint.ToString("mm\\:ss")+" sec";
                Device.BeginInvokeOnMainThread(() => TimerCount = CountText);
                // The popup closes once no time is left.
                if(tint <= TimeSpan.Zero)
                {
                    // A count that starts at zero reaches -1 second on the first tick and closes.
                    // Expiry closes without raising PopupCommand.
                    ClosePopup();
                }
            }
            catch (System.Exception ex)
            {
                ModCommon.TraceLog("Error LoadTourneyDealInfo-UpdateTime " + ex.Message.ToString());
            }
        }
        /// <summary>
        /// Sends the accept command, then hides the popup.
        /// </summary>
        private void OnBtnAccept(VisualElement sender, TouchCompletedEventArgs args)
        {
            try
            {
                PopupCommand?.Invoke(new string[] { "ICMACCEPT" });
                ClosePopup();
            }
            catch (System.Exception ex)
            {
                ModCommon.TraceLog("Error LoadTourneyDealInfo OnBtnAccept " + ex.Message.ToString() + ex.StackTrace);
            }
        }

        /// <summary>
        /// Rejecting and dismissing with the close button both send the same declined command.
        /// </summary>
        private void OnBtnReject(VisualElement sender, TouchCompletedEventArgs args)
        {
            try
            {
                PopupCommand?.Invoke(new string[] { "ICMDECLINED" });
                ClosePopup();
            }
            catch (System.Exception ex)
            {
                ModCommon.TraceLog("Error LoadTourneyDealInfo OnBtnReject " + ex.Message.ToString() + ex.StackTrace);
            }
        }

        private void OnBtnClosePopup(object sender, EventArgs args)
        {
            try
            {
                PopupCommand?.Invoke(new string[] { "ICMDECLINED" });
                ClosePopup();
            }
            catch (System.Exception ex)
            {
                ModCommon.TraceLog("Error LoadTourneyDealInfo OnBtnClosePopup " + ex.Message.ToString() + ex.StackTrace);
            }
        }
        /// <summary>
        /// The work is queued to the main thread because UpdateTime calls this from the timer's
        /// thread.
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
                        if (DealPopupOpenTimer != null)
                        {
                            DealPopupOpenTimer.Stop();
                        }
                        // Dropping the reference makes the next LoadTourneyDealInfo build a new
                        // timer.
                        DealPopupOpenTimer = null;
                    }
                    catch (System.Exception ex)
                    {
                        ModCommon.TraceLog("Error LoadTourneyDealInfo-ClosePopup INNER " + ex.Message.ToString());
                    }
                });
            }
            catch (System.Exception ex)
            {
                ModCommon.TraceLog("Error LoadTourneyDealInfo-ClosePopup " + ex.Message.ToString());
            }
        }
        /// <summary>
        /// Raised with a one-element array that holds the command string.
        /// </summary>
        public event Views.CocossharpGameTable.POPUPPAGES.PopupCommandDelegate PopupCommand;

    }
}
