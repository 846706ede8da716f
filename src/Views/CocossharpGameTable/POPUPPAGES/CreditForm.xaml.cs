/*
 * Lets a player pick an amount of chips on a range slider and reports the choice to the caller as
 * a string array. The first item of that array names the command: "CREDIT", "SEATONTABLE" or
 * "CLOSECREDITPOPUP". The caller sets ObjCreditBox and IsSeated before the page appears.
 * OnAppearing then runs LoadCreditSetting, which bounds the slider by the table limits and the
 * player's balance and, unless the request is manual, starts a one-second countdown that closes
 * the page at zero. The action handlers share ClickCounter, the timer and ClosePopup.
 * OnDisappearing raises PopupClose, unhooks the slider and strips the view tree.
 */
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using System;
using System.Timers;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;
using BriteNo.Models;
using BriteNo.UtilityClasses;

namespace BriteNo.Views.CocossharpGameTable.POPUPPAGES
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CreditForm : PopupPage, IDisposable
    {
        /// <summary>
        /// Bindable backing store for BalanceBGHeight, with a one-way default of 90. Because the
        /// constructor sets BindingContext to this page, bindings in the page's markup resolve
        /// against this property.
        /// </summary>
        public static readonly BindableProperty _BalanceBGHeight = BindableProperty.Create(propertyName: "BalanceBGHeight", returnType: typeof(double), declaringType: typeof(CreditForm), defaultValue: 90.00, defaultBindingMode: BindingMode.OneWay);

        public static readonly BindableProperty _BalanceBGWidth = BindableProperty.Create(propertyName: "BalanceBGWidth", returnType: typeof(double), declaringType: typeof(CreditForm), defaultValue: 630.00, defaultBindingMode: BindingMode.OneWay);

        /// <summary>
        /// Created here, but every close path stops it and sets it to null, so LoadCreditSetting
        /// rebuilds it when it finds null.
        /// </summary>
        private System.Timers.Timer _timer = new System.Timers.Timer();
        /// <summary>
        /// Countdown length in seconds. The constructor always overwrites it with its argument.
        /// </summary>
        private int timeToWait = 30; //Total Seconds to wait

        public event PopupCloseDelegate PopupClose;
        public event PopupCommandDelegate PopupCommand;
        /// <summary>
        /// Remaining countdown time. LoadCreditSetting sets it and UpdateTime lowers it by one
        /// second per tick.
        /// </summary>
        TimeSpan tint = new TimeSpan();
        CurrencyConverter ObjCurrencyConverter = new CurrencyConverter();
        BigNumberToKMBConverter ObjBigNumberToKMBConverter = new BigNumberToKMBConverter();
        /// <summary>
        /// Limits and balances for this request. It must be assigned before the page appears,
        /// because LoadCreditSetting and several handlers read it; a null here ends in a logged
        /// exception.
        /// </summary>
        public AskCreditData ObjCreditBox;
        /// <summary>
        /// This class only ever sets it to false, on each close path, so callers can see that the
        /// page has gone.
        /// </summary>
        public bool IsPageOpen = false;
        public bool IsSeated;
        private bool disposed;
        /// <summary>
        /// Counts taps on the action buttons so that only the first tap acts. Handlers reset it to
        /// zero when they reject an amount, which lets the player try again.
        /// </summary>
        int ClickCounter = 0;
        /// <summary>
        /// Wraps a zero handle without ownership; Dispose(true) disposes it.
        /// </summary>
        SafeHandle handle = new SafeFileHandle(IntPtr.Zero, false);
        /// <summary>
        /// Sets the countdown length, builds the controls and hooks up the slider. Any failure is
        /// only logged, so the page can come out partly set up.
        /// </summary>
        public CreditForm(int TimeToWait)
        {
            try
            {
                timeToWait = TimeToWait;
                InitializeComponent();

                // Binding to itself lets BalanceBGHeight and BalanceBGWidth drive the layout.
                this.BindingContext = this;
                BalanceBGHeight = 90.00;
                BalanceBGWidth = 630.00;
                // On Android screens 720 units wide or less, the four header and value labels drop
                // to font size 11.
                if (Xamarin.Forms.Device.RuntimePlatform == "Android" && App.DisplayScreenWidth <= 720)
                {
                    lblBalance.FontSize = 11;
                    lblAvailabelCredit.FontSize = 11;
                    lblStakesHeader.FontSize = 11;
                    lblStakes.FontSize = 11;
                }
                BlindsRangeSlider.Effects.Add(Effect.Resolve("BriteNo.NativeRangeSliderRenderer"));
                // Keeps lblCurrentSlidervalue in step with the slider's upper thumb.
                // OnDisappearing and CleanUpView remove this handler.
                BlindsRangeSlider.UpperValueChanged += BlindsRangeSliderOnUpperValueChanged;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error CreditForm " + ex.Message.ToString());
            }

        }



        public double BalanceBGHeight
        {
            get { return (double)(GetValue(_BalanceBGHeight)); }
            set { SetValue(_BalanceBGHeight, value); }
        }

        public double BalanceBGWidth
        {
            get { return (double)(GetValue(_BalanceBGWidth)); }
            set { SetValue(_BalanceBGWidth, value); }
        }


        /// <summary>
        /// Reloads the settings each time the page appears, so changes to ObjCreditBox made between
        /// showings are picked up.
        /// </summary>
        protected override void OnAppearing()
        {
            try
            {
                base.OnAppearing();
                LoadCreditSetting();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TableCreditForm " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Derives the slider's range and starting value from ObjCreditBox, fills the labels and
        /// starts the countdown. Later steps overwrite earlier ones, so the order of the blocks
        /// decides the final range.
        /// </summary>
        void LoadCreditSetting()
        {
            try
            {
                BlindsRangeSlider.Margin = new Xamarin.Forms.Thickness((20), 0, (25), 0);
                // Each step of the slider is one big blind.
                BlindsRangeSlider.StepValue = (float)ObjCreditBox.BigBlind;
                lblAvailabelCredit.Text = (string)ObjCurrencyConverter.Convert(ObjCreditBox.Credit, typeof(string), null, App.CustCultureInfo);
                // Room left at the table before Max_Limit. For example, Max_Limit 1000 with
                // TableCredit 300 gives 700.
                double CreditAvailable = ObjCreditBox.Max_Limit - ObjCreditBox.TableCredit;
                bool Islower = false;
                #region "Handle Low balance scenario"
                // Low-balance case: the credit is positive but below Min_Limit, yet together with
                // the chips already on the table it reaches Min_Limit. For example, with Min_Limit
                // 200, Credit 150 and TableCredit 100, the sum 250 is at least 200, so the slider
                // is pinned to 150.
                if (ObjCreditBox.Credit < ObjCreditBox.Min_Limit && ObjCreditBox.Credit > 0 && (ObjCreditBox.TableCredit + ObjCreditBox.Credit) >= ObjCreditBox.Min_Limit)
                {
                    Islower = true;
                    BlindsRangeSlider.MinimumValue = (float)(ObjCreditBox.Credit);
                    BlindsRangeSlider.MaximumValue = (float)(ObjCreditBox.Credit);
                    BlindsRangeSlider.LowerValue = (float)(ObjCreditBox.Credit);
                    BlindsRangeSlider.UpperValue = (float)(ObjCreditBox.Credit);
                }
                #endregion
                // Otherwise the whole range starts pinned at Min_Limit. The next block raises the
                // maximum from there.
                if (!Islower)
                {
                    BlindsRangeSlider.MinimumValue = (float)ObjCreditBox.Min_Limit;
                    BlindsRangeSlider.MaximumValue = (float)ObjCreditBox.Min_Limit;
                    BlindsRangeSlider.LowerValue = (float)ObjCreditBox.Min_Limit;
                    BlindsRangeSlider.UpperValue = (float)ObjCreditBox.Min_Limit;
                }

                // Minimum and maximum labels show the table limits in shortened K/M/B form, and
                // not the slider bounds.
                lblMin.Text = ModCommon.ToValidKMB(ModCommon.ToKMB(Convert.ToDouble(ObjCreditBox.Min_Limit.ToString())));
                lblMax.Text = ModCommon.ToValidKMB(ModCommon.ToKMB(Convert.ToDouble(ObjCreditBox.Max_Limit.ToString())));
                lblStakes.Text = ModCommon.ToKMB(Convert.ToDouble(ObjCreditBox.Min_Limit.ToString())) + "/" + ModCommon.ToKMB(Convert.ToDouble(ObjCreditBox.Max_Limit.ToString())) + " "+App.CurrencySymbol;
                // The upper bound is the smaller of the balance and the room left. With room 700
                // and credit 500, the maximum and the thumb both go to 500. With room 700 and
                // credit 900, the maximum is 700 and the thumb sits at Min_Limit. MinimumValue
                // keeps the value set above.
                if (CreditAvailable > ObjCreditBox.Credit)
                {
                    BlindsRangeSlider.MaximumValue = (float)ObjCreditBox.Credit;
                    BlindsRangeSlider.UpperValue = (float)ObjCreditBox.Credit;
                }
                else
                {
                    BlindsRangeSlider.MaximumValue = (float)CreditAvailable;
                    BlindsRangeSlider.UpperValue = (float)ObjCreditBox.Min_Limit;
                }
                // When the table is already at Max_Limit, every bound becomes 0. OnMinAmountClick
                // and OnMaxAmountClick then reject with a toast.
                if (ObjCreditBox.TableCredit == ObjCreditBox.Max_Limit)
                {
                    BlindsRangeSlider.MinimumValue = 0;
                    BlindsRangeSlider.MaximumValue = 0;
                    BlindsRangeSlider.UpperValue = 0;
                    BlindsRangeSlider.LowerValue = 0;
                }

                lblCurrentSlidervalue.Text = (string)ObjCurrencyConverter.Convert(BlindsRangeSlider.UpperValue, typeof(string), null, App.CustCultureInfo);
                // The automatic countdown runs only for requests that were not opened manually. A
                // manual request shows no timer text.
                if (!ObjCreditBox.IsManually)
                {
                    if (_timer == null)
                        _timer = new System.Timers.Timer();
                    lblTimeSpan.Text = string.Format("{0}s", timeToWait);
                    // Builds a span of timeToWait seconds in days.hours:minutes:seconds form; 30
                    // becomes "00.00:00:30".
                    tint = TimeSpan.Parse(String.Format("00.00:00:{0}",timeToWait));
                    _timer.Interval = 1000;
                    _timer.Elapsed += UpdateTime;
                    _timer.Start();
                }
                else
                {
                    lblTimeSpan.Text = "";
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error LoadCreditSetting " + ex.Message.ToString());
            }
        }


        void BlindsRangeSliderOnUpperValueChanged(object sender, EventArgs eventArgs)
        {
            try
            {
                lblCurrentSlidervalue.Text = (string)ObjCurrencyConverter.Convert(BlindsRangeSlider.UpperValue, typeof(string), null, App.CustCultureInfo);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error NewTable-BlindsRangeSliderOnUpperValueChanged " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Runs on the timer's thread at each one-second tick. It lowers tint there and marshals
        /// the label update and the close onto the main thread.
        /// </summary>
        void UpdateTime(object sender, EventArgs e)
        {
            try
            {

                tint = tint.Subtract(TimeSpan.FromSeconds(1));
                Device.BeginInvokeOnMainThread(() =>
                {
                    try
                    {
                        // "%s" prints only the seconds part, so after the first tick of a
                        // 30-second wait the label reads "29s".
                        lblTimeSpan.Text = tint.ToString(@"%s") + "s";
                        // Compares the seconds part of the remaining time. Once it reaches 0, the
                        // timer is stopped and dropped and the page is closed without sending any
                        // command.
                        if (tint.Seconds == 0)
                        {
                            IsPageOpen = false;
                            _timer.Stop();
                            _timer = null;
                            ClosePopup();
                        }
                    }
                    catch (Exception ex)
                    {
                        ModCommon.TraceLog("Error TableCreditForm-UpdateTime1 " + ex.Message.ToString());
                    }
                });
            }
            catch (Exception ex)

            {
                ModCommon.TraceLog("Error TableCreditForm-UpdateTime " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Sends the slider amount as "CREDIT" when it fits the balance and the table limits. It
        /// also allows some below-minimum reloads for seated players when
        /// ModCommon.allowBelowMinRealodCredit is "Y". Any other amount gets a toast and the page
        /// stays open.
        /// </summary>
        void OnBtnConfirmPopup(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            try
            {
                ClickCounter++;
                // A second tap while the first is being handled is ignored. Only the rejection
                // branches reset the counter.
                if (ClickCounter > 1) return;

                IsPageOpen = false;
                if (_timer != null)
                    _timer.Stop();
                _timer = null;
                // Rounds the upper thumb to two decimals before comparing and sending. For
                // example, 150.004 becomes 150.
                double SliderCount =Math.Round( BlindsRangeSlider.UpperValue,2);
                // The amount fits within a positive balance. With Credit 500 and slider 300, this
                // is the branch taken.
                if (SliderCount <= ObjCreditBox.Credit && ObjCreditBox.Credit > 0) //Player credit greater than slider value
                {
                    // The table still has room and the amount meets Min_Limit. With TableCredit
                    // 300, Max_Limit 1000, Min_Limit 200 and slider 300, the amount is accepted.
                    if (ObjCreditBox.TableCredit < ObjCreditBox.Max_Limit && SliderCount >= ObjCreditBox.Min_Limit)
                    {
                        PopupCommand?.Invoke(new string[] { "CREDIT", App.objMainUserViewModel.UserEmail, SliderCount.ToString() });
                        if (PopupClose != null)
                            PopupClose?.Invoke();
                        ClosePopup();
                    }               
                    else if ((SliderCount + ObjCreditBox.TableCredit <= ObjCreditBox.Max_Limit) && SliderCount < ObjCreditBox.Min_Limit && ModCommon.allowBelowMinRealodCredit == "Y" && IsSeated)
                    {
                        // Reached for an amount below Min_Limit that still fits under Max_Limit
                        // with TableCredit, for a seated player when the below-minimum flag is
                        // "Y".
                        PopupCommand?.Invoke(new string[] { "CREDIT", App.objMainUserViewModel.UserEmail, SliderCount.ToString() });
                        if (PopupClose != null)
                            PopupClose?.Invoke();
                        ClosePopup();
                    }
                    else //Show Table max credit error
                    {
                        // Rejection. Resetting the counter lets the player change the amount and
                        // tap again.
                        CustomToast.ShortMessage(App.translateExtension.TranslateTextValue("TMsgCantBuymoreChips"));
                        ClickCounter = 0;
                    }
                }
                else if (ModCommon.allowBelowMinRealodCredit == "Y" && IsSeated)
                {
                    // The slider exceeds the balance or the balance is 0, and below-minimum
                    // reloads are on for a seated player. The whole Credit is sent instead of the
                    // slider value, so with Credit 150 and slider 200 the command carries 150.
                    PopupCommand?.Invoke(new string[] { "CREDIT", App.objMainUserViewModel.UserEmail, ObjCreditBox.Credit.ToString() });
                    if (PopupClose != null)
                        PopupClose?.Invoke();
                    ClosePopup();
                }
                else //Show You don't have sufficient balance
                {
                    ClickCounter = 0;
                    // Rejection for an insufficient balance. It logs the table credit and slider
                    // amount as well.
                    CustomToast.ShortMessage(App.translateExtension.TranslateTextValue("TMsgChipsNotAvalible"));
                    ModCommon.TraceLog("Table Credit = "+ObjCreditBox.TableCredit.ToString()+" SliderCount= "+ SliderCount.ToString());
                }
            }

            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TableCreditForm-OnBtnConfirmPopup " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Sends "SEATONTABLE" with the unrounded slider value and the seat number. No limit checks
        /// are done here; the slider range set by LoadCreditSetting is the only bound.
        /// </summary>
        void OnBtnSeatOnTable(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            try
            {
                ClickCounter++;
                if (ClickCounter > 1) return;
                IsPageOpen = false;
                if (_timer != null)
                    _timer.Stop();
                _timer = null;
                Double RealodAmount = Convert.ToDouble(BlindsRangeSlider.UpperValue);
                PopupCommand?.Invoke(new string[] { "SEATONTABLE", App.objMainUserViewModel.UserEmail, RealodAmount.ToString(), ObjCreditBox.SeatNo.ToString() });
                if (PopupClose != null)
                    PopupClose?.Invoke();
                ClosePopup();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TableCreditForm-OnBtnConfirmPopup " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Closes without sending any command.
        /// </summary>
        private void OnBtnClosePopup(object sender, EventArgs args)
        {
            try
            {
                IsPageOpen = false;
                if (_timer != null)
                    _timer.Stop();
                _timer = null;
                ClosePopup();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TableCreditForm-OnBtnClosePopup " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Used in seat-selection mode. It tells the caller the popup was dismissed for this seat
        /// before closing.
        /// </summary>
        private void OnBtnCloseSeatOnTablePopup(object sender, EventArgs args)
        {
            try
            {
                IsPageOpen = false;
                if (_timer != null)
                    _timer.Stop();
                _timer = null;
                PopupCommand?.Invoke(new string[] { "CLOSECREDITPOPUP", App.objMainUserViewModel.UserEmail, ObjCreditBox.SeatNo.ToString() });
                ClosePopup();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TableCreditForm-OnBtnCloseSeatOnTablePopup " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// For callers outside the page. The body runs on the main thread, so it can be called from
        /// a background thread.
        /// </summary>
        public void AutoCloseForm()
        {
            try
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    try
                    {
                        IsPageOpen = false;
                        if (_timer != null)
                            _timer.Stop();
                        _timer = null;
                        if (PopupClose != null)
                            PopupClose?.Invoke();
                        ClosePopup();
                    }
                    catch (Exception ex)
                    {
                        ModCommon.TraceLog("Error TableCreditForm-AutoCloseForm " + ex.Message.ToString());
                    }
                });
            }

            catch (Exception ex)
            {
                ModCommon.TraceLog("Error FoldCheckPopup-AutoCloseForm " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Switches between two button pairs. True shows the seat button and its close button;
        /// false shows the confirm button and the plain close button, so the close sends the
        /// matching command.
        /// </summary>
        public void IsShowSeatButton(bool IsShow) {
            try
            {
                if (IsShow)
                {
                    ImgConfirm.IsVisible = false;
                    ImgSeatOnTable.IsVisible = true;

                    ImgClosePopup.IsVisible = false;
                    ImgClosePopupSeatOnTable.IsVisible = true;
                }
                else
                {
                    ImgSeatOnTable.IsVisible = false;
                    ImgConfirm.IsVisible = true;

                    ImgClosePopupSeatOnTable.IsVisible = false;
                    ImgClosePopup.IsVisible = true;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TableCreditForm-IsShowSeatButton " + ex.Message.ToString());
            }
        }
      
        /// <summary>
        /// Runs on every disappearance, whatever caused it. Handlers that already raised PopupClose
        /// before closing lead to a second notification here.
        /// </summary>
        protected override void OnDisappearing()
        {
            try
            {
                base.OnDisappearing();
                IsPageOpen = false;
                if (_timer != null)
                {
                    _timer.Stop();
                    _timer = null;
                }
                PopupClose?.Invoke();
                if (BlindsRangeSlider != null)
                {
                    BlindsRangeSlider.UpperValueChanged -= BlindsRangeSliderOnUpperValueChanged;
                    // The handler and the field reference are dropped together, so no later value
                    // change reaches this page.
                    BlindsRangeSlider = null;
                }
                if (this.Content != null)
                {
                    // Strips the whole tree before detaching it from the page.
                    CleanUpView(this.Content);
                    this.Content = null;
                }                
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error CreditForm OnDisappearing: " + ex.Message);
            }
        }

        /// <summary>
        /// Walks the view tree depth-first. Containers have their children cleaned and then
        /// removed; leaf buttons, images and range sliders lose their handler or image source.
        /// Errors for one view are logged and the walk of the others goes on.
        /// </summary>
        void CleanUpView(View view)
        {
            if (view == null) return;
            try
            {
                if (view is Layout<View> layout)
                {
                    // Copies the child list first, so that clearing a child's own children during
                    // recursion does not change the list being enumerated.
                    var childrenClone = layout.Children.ToList();
                    foreach (var child in childrenClone)
                    {
                        CleanUpView(child);
                    }
                    try
                    {
                        // Errors from clearing the children are discarded so that the rest of the
                        // walk completes.
                        layout.Children?.Clear();
                    }
                    catch (Exception) { }
                }
                else if (view is Grid grid)
                {
                    var childrenClone = grid.Children.ToList();
                    foreach (var child in childrenClone)
                    {
                        CleanUpView(child);
                    }
                    grid.Children?.Clear();
                }
                else
                {
                    // Only these leaf types are touched: buttons lose OnBtnClosePopup, images lose
                    // their source and range sliders lose the value handler.
                    if (view is Button button)
                    {
                        button.Clicked -= OnBtnClosePopup;
                    }
                    else if (view is Image image)
                    {
                        image.Source = null;
                    }
                    else if (view is Xamarin.RangeSlider.Forms.RangeSlider slider)
                    {
                        slider.UpperValueChanged -= BlindsRangeSliderOnUpperValueChanged;
                    }
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog($"Error during cleanup of view {view?.GetType().Name}: {ex.Message}");
            }
        }

        /// <summary>
        /// Sends the slider's minimum as the amount: "CREDIT" if seated, otherwise "SEATONTABLE"
        /// with the seat number.
        /// </summary>
        void OnMinAmountClick(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            try
            {
                ClickCounter++;
                if (ClickCounter > 1) return;
                // MinimumValue is 0 only after LoadCreditSetting found the table at Max_Limit, or
                // if the limits themselves are 0. In that case it rejects with a toast and resets
                // the counter.
                if (BlindsRangeSlider.MinimumValue > 0)
                {
                    if (IsSeated)
                    {
                        PopupCommand?.Invoke(new string[] { "CREDIT", App.objMainUserViewModel.UserEmail, BlindsRangeSlider.MinimumValue.ToString() });
                    }
                    else
                    {
                        PopupCommand?.Invoke(new string[] { "SEATONTABLE", App.objMainUserViewModel.UserEmail, BlindsRangeSlider.MinimumValue.ToString(), ObjCreditBox.SeatNo.ToString() });
                    }
                    if (PopupClose != null)
                        PopupClose?.Invoke();
                    ClosePopup();
                }
                else
                {
                    CustomToast.ShortMessage(App.translateExtension.TranslateTextValue("TMsgCantBuymoreChips"));
                    ClickCounter = 0;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TableCreditForm-OnMinAmountClick " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Sends the slider's maximum as the amount. Seated players get "CREDIT" directly; others
        /// must fall inside the table limits to be seated.
        /// </summary>
        void OnMaxAmountClick(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            try
            {
                ClickCounter++;
                if (ClickCounter > 1) return;

                if (BlindsRangeSlider.MaximumValue > 0)
                {
                    if (IsSeated)
                    {
                        // No limit check is done for seated players; the maximum was already
                        // capped by LoadCreditSetting.
                        PopupCommand?.Invoke(new string[] { "CREDIT", App.objMainUserViewModel.UserEmail, BlindsRangeSlider.MaximumValue.ToString() });
                        if (PopupClose != null)
                            PopupClose?.Invoke();
                        ClosePopup();
                    }

                    else if (BlindsRangeSlider.MaximumValue >= ObjCreditBox.Min_Limit && BlindsRangeSlider.MaximumValue <= ObjCreditBox.Max_Limit)
                    {
                        // Reached for a player who is not yet seated and whose maximum lies
                        // between Min_Limit and Max_Limit. With limits 200 to 1000 and a maximum
                        // of 150, the toast is shown instead.
                        PopupCommand?.Invoke(new string[] { "SEATONTABLE", App.objMainUserViewModel.UserEmail, BlindsRangeSlider.MaximumValue.ToString(), ObjCreditBox.SeatNo.ToString() });
                        if (PopupClose != null)
                            PopupClose?.Invoke();
                        ClosePopup();
                    }
                    else
                    {
                        CustomToast.ShortMessage(App.translateExtension.TranslateTextValue("TMsgCantBuymoreChips"));
                        ClickCounter = 0;
                    }
                }
                else
                {
                    CustomToast.ShortMessage(App.translateExtension.TranslateTextValue("TMsgCantBuymoreChips"));
                    ClickCounter = 0;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TableCreditForm-OnMaxAmountClick " + ex.Message.ToString());
            }
        }


        #region "Close Popup"

        /// <summary>
        /// Pops whichever popup is on top of the navigation stack, with animation. It does nothing
        /// when the stack is empty, and failures are only logged.
        /// </summary>
        public async Task ClosePopup()
        {
            try
            {
                if (Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Count > 0)
                    await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TableCreditForm- ClosePopup :" + ex.Message.ToString());
                return;
            }
        }
        #endregion

        /// <summary>
        /// Treated like the seat close button: it stops the countdown, reports "CLOSECREDITPOPUP"
        /// for the seat and closes.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            try
            {
                IsPageOpen = false;
                if (_timer != null)
                    _timer.Stop();
                _timer = null;
                PopupCommand?.Invoke(new string[] { "CLOSECREDITPOPUP", App.objMainUserViewModel.UserEmail, ObjCreditBox.SeatNo.ToString() });
                ClosePopup();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TableCreditForm-OnBtnCloseSeatOnTablePopup " + ex.Message.ToString());
            }
            return false;
        }
        /// <summary>
        /// Goes through the public Dispose, so the same single-run guard applies.
        /// </summary>
        ~CreditForm()
        {
            Dispose();
        }
        // Implement IDisposable.
        // Do not make this method virtual.
        // A derived class should not be able to override this method.
        public void Dispose()
        {
            try
            {
                Dispose(true);
                // This object will be cleaned up by the Dispose method.
                // Therefore, you should call GC.SupressFinalize to
                // take this object off the finalization queue
                // and prevent finalization code for this object
                // from executing a second time.
                // Use SuppressFinalize in case a subclass
                // of this type implements a finalizer.
                GC.SuppressFinalize(this);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TableCreditForm-Dispose " + ex.Message.ToString());
            }
        }

        // Dispose(bool disposing) executes in two distinct scenarios.
        // If disposing equals true, the method has been called directly
        // or indirectly by a user's code. Managed and unmanaged resources
        // can be disposed.
        // If disposing equals false, the method has been called by the
        // runtime from inside the finalizer and you should not reference
        // other objects. Only unmanaged resources can be disposed.
        protected virtual void Dispose(bool disposing)
        {
            try
            {

                // Makes repeat calls no-ops once the first call has completed.
                if (disposed)
                    return;

                if (disposing)
                {
                    // Only the wrapped handle is released, and only on the disposing path.
                    handle.Dispose();
                }
                disposed = true;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TableCreditForm-Dispose " + ex.Message.ToString());
            }
        }
    }
}
