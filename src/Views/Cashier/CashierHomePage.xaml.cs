/*
 * Drives a cashier screen whose panels cover deposit, withdraw, redeem, KYC document, add bank,
 * dashboard and email change. SetTabs is the central switch: it locks the page through
 * vm.IsEnablePage, calls HideAllTabs to hide every panel and dim the tab boxes, then loads that
 * tab's data from the view model, shows one panel and unlocks the page. Bank dropdowns are toggled
 * open and closed, and the tapped row is copied into view-model fields. Deposit, withdraw-confirm
 * and cancel-withdraw popups are pushed through Rg.Plugins.Popup, and their events call SetTabs
 * again to reload a tab. State is shared through vm and App static members such as
 * IsOpenPaymentGatewayPopup and PaymentType.
 */
using System;
using BriteNo.Models;
using BriteNo.UtilityClasses;
using BriteNo.ViewModels.Cashier;
using BriteNo.ViewModels.Common;
using BriteNo.Views.CommanPages;
using BriteNo.Views.CustomAlerts;
using BriteNo.Views.Cashier;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Security.Permissions;
using TouchEffect.EventArgs;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using BriteNo.Views.CocossharpGameTable.POPUPPAGES;

namespace BriteNo.Views.Cashier
{
    public partial class CashierHomePage : ContentPage
    {
        /// <summary>
        /// Header is matched against exact uppercase strings, and an unknown value only clears the
        /// withdraw message. The method is async void, so callers cannot await it and a tab switch
        /// may still be loading when they continue.
        /// </summary>
        public async void SetTabs(string Header)
        {
            try
            {
                vm.WithdrawMsg = "";
                vm.IsShowWithdrawMsg = false;
                if (Header == "DEPOSIT")
                {
                    // The page is locked before any await so repeated taps cannot start a second
                    // switch mid-load. Each branch unlocks it at its end, and the catch block
                    // unlocks it on failure.
                    vm.IsEnablePage = false;
                    await HideAllTabs();

                    // Clears the previous deposit amount and promocode so they do not carry over
                    // into a new deposit.
                    vm.DepositAmount = "";
                    vm.DepositPromocode = "";


                    // The callback ignores the animation value and sets IsVisible on its first
                    // frame, so with a length of 1 the panel appears almost at once.
                    DepositMoney.Animate("SHOWTAB1", new Animation(t => DepositMoney.IsVisible = true), 1, 1, Easing.Linear);
                    vm.TabTitle = App.translateExtension.TranslateTextValue("lblDeposit");
                    DepositBox.Opacity = 1;
                    vm.IsEnablePage = true;

                }
                else if (Header == "WITHDRAW")
                {
                    vm.IsEnabledWithdrawtextbox = true;
                    vm.IsAllowWithdraw = false;
                    vm.IsEnablePage = false;
                    vm.IsAllowWithdraw = true;
                    await HideAllTabs();
                    WithdrawBox.Opacity = 1;
                    vm.IsShowWithdrawMsg = false;
                    vm.WithdrawMsg = "";
                    vm.TabTitle = App.translateExtension.TranslateTextValue("lblWithdraw");
                    // Available credit is taken from the shared user view model's chip count, so
                    // it reflects the balance at the moment the tab opens.
                    vm.AvailableCredit = App.objMainUserViewModel.PlayerChip;
                    // The saved banks are awaited before binding, so the dropdown gets the freshly
                    // fetched list. The same list becomes both its item source and its binding
                    // context.
                    await vm.GetSavedBanksList();
                    DroupDownWithdrawBanks.ItemDataSource = vm.SavedBanksList;
                    DroupDownWithdrawBanks.BindingContext = vm.SavedBanksList;
                    WithdrawMoney.Animate("SHOWTAB2", new Animation(t => WithdrawMoney.IsVisible = true), 1, 1, Easing.Linear);
                    vm.IsEnablePage = true;
                }
                else if (Header == "REDEEM")
                {
                    vm.IsEnablePage = false;
                    await HideAllTabs();
                    RedeemBox.Opacity = 1;
                    vm.TabTitle = App.translateExtension.TranslateTextValue("lblRedeem");
                    // The redeem structure is awaited before the panel is made visible.
                    await vm.GetRedeemPointsStructure();
                    Redeem.Animate("SHOWTAB3", new Animation(t => Redeem.IsVisible = true), 1, 1, Easing.Linear);
                    vm.IsEnablePage = true;
                }
                else if (Header == "KYCDOCUMENT")
                {
                    vm.IsEnablePage = false;
                    await HideAllTabs();
                    KYCDocumentBox.Opacity = 1;

                    // KYC status is fetched before the panel is shown, so the panel opens with
                    // current status values.
                    await vm.GetKYCStatus();
                    vm.IsShowWithdrawMsg = false;
                    vm.WithdrawMsg = "";
                    vm.TabTitle = App.translateExtension.TranslateTextValue("lblKYCDocument");
                    KYCDocument.Animate("SHOWTAB3", new Animation(t => KYCDocument.IsVisible = true), 1, 1, Easing.Linear);
                    vm.IsEnablePage = true;
                }
                else if (Header == "ADDBANK")
                {
                    vm.IsEnablePage = false;
                    await HideAllTabs();
                    AddBankBox.Opacity = 1;
                    vm.TabTitle = App.translateExtension.TranslateTextValue("lblAddBank");
                    // Unlike the withdraw tab, this panel is shown first and the bank list is
                    // filled in after the await completes.
                    AddBank.Animate("SHOWTAB4", new Animation(t => AddBank.IsVisible = true), 1, 1, Easing.Linear);

                    await vm.GetAllBanksList();
                    DroupDownBanks.ItemDataSource = vm.AllBanksList;
                    DroupDownBanks.BindingContext = vm.AllBanksList;
                    vm.IsEnablePage = true;
                }
                else if (Header == "DASHBOARD")
                {
                    vm.IsEnablePage = false;
                    await HideAllTabs();
                    DashboardBox.Opacity = 1;
                    vm.TabTitle = App.translateExtension.TranslateTextValue("lblDashboard");
                    Profile.Animate("SHOWTAB5", new Animation(t => Profile.IsVisible = true), 1, 1, Easing.Linear);


                    // Neither call is awaited, so the page is unlocked while dashboard data and
                    // history may still be loading.
                    BindDashBoardData();
                    vm.ShowTransactionHistory();
                    vm.IsEnablePage = true;
                }
                else if (Header == "EMAIL")
                {
                    vm.IsEnablePage = false;
                    await HideAllTabs();
                    // The title is a fixed string here rather than a translated key. No tab box
                    // opacity is restored because HideAllTabs dims no box for email.
                    vm.TabTitle = "CHANGE EMAIL";

                    vm.OldEmailId = App.objMainUserViewModel.UserEmailID;

                    ChangeEmail.Animate("SHOWTAB6", new Animation(t => ChangeEmail.IsVisible = true), 1, 1, Easing.Linear);

                    vm.IsEnablePage = true;
                }

            }
            catch (Exception e)
            {
                // Logs the error and unlocks the page. Panels already hidden by HideAllTabs stay
                // hidden.
                ModCommon.TraceLog("Error Cashier-SetTabs " + e.Message);
                vm.IsEnablePage = true;
            }
        }
        public void OnAllbanksClick(object sender, EventArgs args)
        {
            if (DroupDownBanks.IsVisible)
            {
                DroupDownBanks.IsVisible = false;
            }
            else
            {
                DroupDownBanks.IsVisible = true;
            }
        }
        private void OnDropDownAllbanksItemClick(object sender, EventArgs args)
        {
            try
            {
                // If args is not ItemTappedEventArgs, the cast throws, and the catch block just
                // closes the dropdown.
                var selectedbank = (Xamarin.Forms.ItemTappedEventArgs)args;
                if (selectedbank.Item == null)
                {
                    return;
                }
                // dynamic resolves DisplayString and Value at run time. An item lacking either
                // throws, and the catch block closes the dropdown without updating the selection.
                dynamic BankDetails = selectedbank.Item;
                vm.AddBankSelBankName = BankDetails.DisplayString;
                vm.AddBankSelBankID = BankDetails.Value;
                DroupDownBanks.IsVisible = false;
            }
            catch (Exception exp)
            {
                DroupDownBanks.IsVisible = false;
            }
        }
        public void OnWithdrawbanksClick(object sender, EventArgs args)
        {
            if (DroupDownWithdrawBanks.IsVisible)
            {
                DroupDownWithdrawBanks.IsVisible = false;
            }
            else
            {
                DroupDownWithdrawBanks.IsVisible = true;
            }
        }
        private void OnDropDownWithdrawBanksItemClick(object sender, EventArgs args)
        {
            try
            {
                var selectedbank = (Xamarin.Forms.ItemTappedEventArgs)args;
                if (selectedbank.Item == null)
                {
                    return;
                }
                dynamic BankDetails = selectedbank.Item;
                // Copies the saved bank record's owner name, account, bank and document id into
                // the withdraw form fields.
                vm.PlayerFirstName = BankDetails.FirstName;
                vm.PlayerLastName = BankDetails.LastName;
                vm.WithdrawAccountNo = BankDetails.AccountNumber;
                vm.WithdrawSelBankID = BankDetails.BankID;
                vm.WithdrawSelBankName = BankDetails.BankName;
                vm.WithdrawDocumentID = BankDetails.DocumentID;
                DroupDownWithdrawBanks.IsVisible = false;
                // Grows the explanation row to 110 (converted by App.ConvertHeightPixelsToDp) once
                // a bank is chosen. WithdrawConfirmation_PopupConfirm sets it back to Auto.
                vm.CashWExplblRowHeight = new GridLength(App.ConvertHeightPixelsToDp(110), GridUnitType.Absolute);
            }
            catch (Exception exp)
            {
                DroupDownWithdrawBanks.IsVisible = false;
            }
        }
        /// <summary>
        /// Contains no await, so it runs synchronously and returns a completed task. It dims six
        /// boxes to 0.5, and the chosen SetTabs branch then sets its own box back to 1.
        /// </summary>
        private async Task HideAllTabs()
        {
            DepositMoney.IsVisible = false;
            WithdrawMoney.IsVisible = false;
            KYCDocument.IsVisible = false;
            Redeem.IsVisible = false;
            AddBank.IsVisible = false;
            ChangeEmail.IsVisible = false;
            Profile.IsVisible = false;
            DepositBox.Opacity = 0.5;
            WithdrawBox.Opacity = 0.5;
            KYCDocumentBox.Opacity = 0.5;
            RedeemBox.Opacity = 0.5;
            AddBankBox.Opacity = 0.5;
            DashboardBox.Opacity = 0.5;
            DroupDownBanks.IsVisible = false;
            DroupDownWithdrawBanks.IsVisible = false;
        }
        private void OnOpenDepositPage(string Webwrl)
        {
            try
            {

                // The popup reports closing and successful payment through these two events, which
                // route to PopupCloseCommand and OnPaymentSucccessfull.
                var page = new DepositWebView("DepositMoney", Webwrl);
                page.PopupClose += PopupCloseCommand;
                page.PaymentSuccess += OnPaymentSucccessfull;
                PopupNavigation.Instance.PushAsync(page);
                // Fires once after three minutes to re-allow deposits; returning false stops the
                // timer from repeating.
                Device.StartTimer(TimeSpan.FromMinutes(3), () =>
                {
                    vm.IsAllowDeposit = true;
                    return false;
                });
            }
            catch (Exception ex)
            {
                // Re-allows deposits if the popup could not be opened.
                vm.IsAllowDeposit = true;
            }
        }
        /// <summary>
        /// Acts only while App marks the payment gateway popup open for a DEPOSIT. It asks the user
        /// to confirm closing and, on yes, pops the web view and clears the deposit state.
        /// </summary>
        private async Task PopupCloseCommand()
        {
            if (App.IsOpenPaymentGatewayPopup &&
                App.PaymentType == "DEPOSIT")
            {
                string strResult1 = ConstantString.MSG_ALERT_CLOSE_PAGE.ToString();
                string strTitle1 = ConstantString.TITLE_ALERT.ToString();
                AlertPopup popup1 = new AlertPopup((strResult1 + "", strTitle1 + ""));
                popup1.IsPageOpen = true;
                await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(popup1);

                // The lambda runs on the main thread, and awaiting it resumes only after the
                // user answers and the flags are cleared.
                await Device.InvokeOnMainThreadAsync(async () =>
                {
                    // Polls every 50 ms until the alert marks itself closed.
                    while (popup1.IsPageOpen)
                        await Task.Delay(50);
                    // If the user did not answer yes, the method returns and the deposit web view
                    // stays open.
                    if (!Androidyesnoviewmodel.IsYesNoClick)
                        return;
                    // Resets the shared answer flag so the next yes/no prompt starts unanswered.
                    Androidyesnoviewmodel.IsYesNoClick = false;



                    // Pops the top popup page without awaiting it.
                    PopupNavigation.Instance.PopAsync(true);


                    App.PaymentType = "";
                    vm.IsAllowDeposit = true;
                    App.IsOpenDepositWebview = false;
                    App.IsOpenPaymentGatewayPopup = false;
                    await Task.Delay(500);

                });
            }
        }
        /// <summary>
        /// Reloads the KYC tab after the KYC popup closes, so status changes show up.
        /// </summary>
        private async Task OnCloseKYCPopup()
        {
            SetTabs("KYCDOCUMENT");
        }
        /// <summary>
        /// Switches to the dashboard and requests a reference id. Neither call is awaited, so the
        /// two run overlapped.
        /// </summary>
        private async Task OnPaymentSucccessfull()
        {
            SetTabs("DASHBOARD");
            vm.GetRefrenceId();
        }
        public void OnPaymentGatewayTap1(object sender, EventArgs args)
        {
            SetPaymentTab("PayUMoney");
        }
        public void OnPaymentGatewayTap2(object sender, EventArgs args)
        {
            SetPaymentTab("PayTM");
        }
        /// <summary>
        /// Only the two known names change vm.PaymentGatewayType; any other string leaves it as it
        /// was.
        /// </summary>
        private void SetPaymentTab(string StrBtnName)
        {
            try
            {
                if (StrBtnName == "PayTM")
                {
                    vm.PaymentGatewayType = "PayTM";
                }
                else if (StrBtnName == "PayUMoney")
                {
                    vm.PaymentGatewayType = "PayUMoney";
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Cashier-SetPaymentTab " + ex.Message);
            }
        }
        /// <summary>
        /// GetRandomFileName returns an 8.3-style name; dropping the dot turns "abcdefgh.ijk" into
        /// the 11-character "abcdefghijk".
        /// </summary>
        public static string GetRandomString()
        {
            string path = Path.GetRandomFileName();
            path = path.Replace(".", ""); // Remove period.
            return path;
        }
        /// <summary>
        /// Opens the cancel-withdraw popup only when a pending withdraw transaction exists.
        /// </summary>
        private async void OnBtnPendingRequest(VisualElement sender, TouchCompletedEventArgs args)
        {
            try
            {
                if (vm.IsPendingReqTransExists)
                {
                    // Skips the tap while a previous cancel popup is still open, so repeated taps
                    // do not stack popups.
                    if(ObjCancelWithdrawRequest!=null && ObjCancelWithdrawRequest.IsPageOpen)
                    {
                        return;
                    }
                    ObjCancelWithdrawRequest = new CancelWithdrawRequest(vm.ObjPendingWithdrawTrans);
                    // The flag is set before the push so a second tap during PushAsync is already
                    // blocked.
                    ObjCancelWithdrawRequest.IsPageOpen = true;                   
                    // After a cancellation the popup raises this event, which reloads the withdraw
                    // tab.
                    ObjCancelWithdrawRequest.RefreshWithdrawTab += OnRefreshWithdrawTab;
                    await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(ObjCancelWithdrawRequest);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error CashierHomePage OnBtnPendingRequest "+ex.Message + ex.StackTrace);
            }
        }
        /// <summary>
        /// SetTabs is async void, so GetPaymentgatewayNotes starts before the withdraw tab finishes
        /// loading.
        /// </summary>
        public void OnRefreshWithdrawTab()
        {
            SetTabs("WITHDRAW");
            GetPaymentgatewayNotes();
        }

        private async void OnShowWithdrawConfirmPopup(WithdrawConditionsData ConfirmData)
        {
            try
            {
                // Same guard as the cancel popup: an open confirm popup blocks another.
                if (ObjWithdrawConfirmPopup != null && ObjWithdrawConfirmPopup.IsPageOpen)
                {
                    return;
                }
                ObjWithdrawConfirmPopup = new WithdrawConfirmPopup(ConfirmData);
                ObjWithdrawConfirmPopup.IsPageOpen = true;
                ObjWithdrawConfirmPopup.PopupConfirm += WithdrawConfirmation_PopupConfirm;
                ObjWithdrawConfirmPopup.PopupClose += WithdrawConfirmation_PopupClose;
                await PopupNavigation.Instance.PushAsync(ObjWithdrawConfirmPopup);
            }
            catch (Exception e)
            {
                ModCommon.TraceLog("Error Cashier-OnShowWithdrawConfirmPopup " + e.Message);
            }
        }
        /// <summary>
        /// Restores the explanation row to Auto height and starts saving the bank request rules,
        /// which is not awaited.
        /// </summary>
        private async Task WithdrawConfirmation_PopupConfirm()
        {
            vm.CashWExplblRowHeight = GridLength.Auto;
            vm.SavePlayerBankRequestRules();

        }
        public async void ForWithdrawBank(object sender, EventArgs args)
        {

        }
        public async void LoadWithdrawBankMenuSlide(System.Collections.Generic.List<string> objBankDetails)
        {
            try
            {
                // The list is stored on vm and then given to the slide menu as its items.
                vm.SavedBankSwipeItemList = objBankDetails;
                MenuSlideBinderWithdraw.ItemsSource = vm.SavedBankSwipeItemList;
            }
            catch (Exception ex)
            {

                ModCommon.TraceLog("Redeem points api error " + ex.Message);
            }
        }
        public async void LoadBankMenuSlide(object objAllBanks)
        {
            try
            {
                // Expects an ObservableCollection of ItemTile; any other type fails the cast, and
                // the exception is logged.
                vm.SwipeItemList = (System.Collections.ObjectModel.ObservableCollection<ItemTile>)objAllBanks;
                MenuSlideBinder.ItemsSource = vm.SwipeItemList;
            }
            catch (Exception ex)
            {

                ModCommon.TraceLog("Redeem points api error " + ex.Message);
            }
        }
        




    }
}
