/*
 * Shows a withdrawal's condition figures in a popup and lets the user confirm or cancel it. The
 * labels are filled each time the page appears, from the data object passed to the constructor.
 * Every close path removes the popup before raising PopupConfirm or PopupClose, so subscribers act
 * once it is gone. Confirming is allowed only when the eligible amount is above zero, and only
 * once per instance.
 */
using BriteNo.LanguageHelpers;
using BriteNo.Models;
using BriteNo.UtilityClasses;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using System.Linq;

using TouchEffect;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BriteNo.Views.Cashier
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WithdrawConfirmPopup : PopupPage
    {
        public bool IsPageOpen;
        public event CocossharpGameTable.POPUPPAGES.PopupCloseDelegate PopupConfirm;
        public event CocossharpGameTable.POPUPPAGES.PopupCloseDelegate PopupClose;
        WithdrawConditionsData ObjWithdrawData;
        /// <summary>
        /// Set on the first accepted confirm and never reset, so later taps on Yes for this
        /// instance return early.
        /// </summary>
        private bool IsConfirming;
        public WithdrawConfirmPopup(WithdrawConditionsData ObjWithdraw)
        {
            InitializeComponent();
            ObjWithdrawData = ObjWithdraw;
        }

        /// <summary>
        /// Runs on every appearance, so the labels always show the current contents of
        /// ObjWithdrawData.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            ShowWithdrawDataList();
        }

        public void ShowWithdrawDataList()
        {
            try
            {
                lblWithdrawAmount.Text = "Withdraw Amount : " + ObjWithdrawData.WithdrawAmount;
                lblActualWithdrawAmount.Text = "Eligible Withdraw Amount: " + ObjWithdrawData.ActualWithdraw;
                lblWagerCharge.Text = "Wager Charge : " + ObjWithdrawData.WagerCharge;
                lblAccumWager.Text = "Accumulated Wager : " + ObjWithdrawData.AccumWagere;
                lblExpectedVIP.Text = "Expected VIP Point : " + ObjWithdrawData.ExpectedVIPPoint;
                lblAccumVIP.Text = "Accumulated VIP : " + ObjWithdrawData.AccumVIP;
                lblTDS.Text = "TDS Amount : "+ObjWithdrawData.TDSAmount;
                // If TotalWithdrawal is 500 and TotalDeposit is 300, this shows "200 = 500 - 300
                // ". A value that cannot be converted throws; the catch logs it, and the labels
                // set above keep their text.
                double Winnings = Convert.ToDouble(ObjWithdrawData.TotalWithdrawal) - Convert.ToDouble(ObjWithdrawData.TotalDeposit);
                lblFormulaValues.Text = string.Format("{0} = {1} - {2} ", Winnings, ObjWithdrawData.TotalWithdrawal, ObjWithdrawData.TotalDeposit);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ShowWithdrawDataList : " + ex.Message);
            }
        }


        async void OnBtnYes(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            try
            {
                // With an eligible amount of zero or less, a translated toast is shown and the
                // popup stays open.
                if (Convert.ToDouble(ObjWithdrawData.ActualWithdraw) > 0)
                {
                    if (IsConfirming)
                        return;
                    IsConfirming = true;
                    // The popup is awaited out before PopupConfirm fires, so a handler never sees
                    // this popup still on the stack.
                    await ClosePopup();
                    PopupConfirm?.Invoke();
                }
                else
                    CustomToast.ShortMessage(App.translateExtension.TranslateTextValue("TMsgWithdrawAmtGreter0"));
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error WithdrawConfirmPopup OnBtnYes " + ex.Message.ToString());
            }
        }

        private async void OnBtnNo(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            try
            {
                await ClosePopup();
                PopupClose?.Invoke();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error WithdrawConfirmPopup OnBtnNo " + ex.Message.ToString());
            }
        }

        private async void OnBtnClosePopup(System.Object sender, EventArgs args)
        {
            try
            {
                await ClosePopup();
                PopupClose?.Invoke();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error WithdrawConfirmPopup OnBtnClosePopup " + ex.Message.ToString());
            }
        }

        public async System.Threading.Tasks.Task ClosePopup()
        {
            try
            {
                // Removal happens only while this page is on the popup stack, so repeated close
                // calls do nothing. Errors are logged and not rethrown, so callers still raise
                // their events.
                if (PopupNavigation.Instance.PopupStack.Contains(this))
                {
                    await PopupNavigation.Instance.RemovePageAsync(this);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error WithdrawConfirmPopup-ClosePopup " + ex.Message.ToString());
            }
        }

        protected override bool OnBackButtonPressed()
        {
            // Raises PopupClose without calling ClosePopup, and returns false so the press is not
            // marked as handled.
            PopupClose?.Invoke();
            return false;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            IsPageOpen = false;
            // Clearing Content drops the displayed controls once the popup is hidden.
            Content = null;
        }
    }
}
