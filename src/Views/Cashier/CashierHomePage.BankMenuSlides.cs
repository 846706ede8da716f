/*
 * Handles the cashier page's bank and tab plumbing by hiding the tab panels and copying a chosen
 * bank's or saved account's details into the view model `vm`. HideAllTabs collapses seven panels
 * and fades six boxes, and the bank loaders fill `vm` fields from their arguments or from
 * `_BankDetailList`. OnTapSelectBank sends two socket commands and shows a toast, and
 * PopupCloseCommand reapplies the email tab once the email is verified. Each method catches its
 * own exceptions and only writes them to the trace log.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using BriteNo.ViewModels.Cashier;
using BriteNo.UtilityClasses;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using BriteNo.Views.Menu;

namespace BriteNo.Views.Cashier
{
    public partial class CashierHomePage : ContentPage
    {
        private async System.Threading.Tasks.Task HideAllTabs()
        {
            try
            {
                // Each panel is hidden from the callback of a 1 ms, single-run animation rather
                // than by a direct assignment; the callback ignores its value and always sets
                // IsVisible to false.
                DepositMoney.Animate("HIDETAB1", new Animation(v => DepositMoney.IsVisible = false, 0, 1), 1, 1);
                WithdrawMoney.Animate("HIDETAB2", new Animation(v => WithdrawMoney.IsVisible = false, 0, 1), 1, 1);
                KYCDocument.Animate("HIDETAB3", new Animation(v => KYCDocument.IsVisible = false, 0, 1), 1, 1);
                AddBank.Animate("HIDETAB4", new Animation(v => AddBank.IsVisible = false, 0, 1), 1, 1);
                Redeem.Animate("HIDETAB4", new Animation(v => Redeem.IsVisible = false, 0, 1), 1, 1);
                Profile.Animate("HIDETAB5", new Animation(v => Profile.IsVisible = false, 0, 1), 1, 1);
                ChangeEmail.Animate("HIDETAB6", new Animation(v => ChangeEmail.IsVisible = false, 0, 1), 1, 1);
                // The boxes are only made transparent, not collapsed, so they keep their place in
                // the layout.
                DepositBox.Opacity = 0;
                WithdrawBox.Opacity = 0;
                RedeemBox.Opacity = 0;
                KYCDocumentBox.Opacity = 0;
                AddBankBox.Opacity = 0;
                DashboardBox.Opacity = 0;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Cashier-HideAllTabs " + ex.Message.ToString());
            }
        }

        private async void LoadBankMenuSlide(dynamic objAllBanks)
        {
            try
            {
                // The dynamic object is stored as it is, and any runtime binding error is caught
                // and logged.
                vm.SelectedBank = objAllBanks;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Cashier-LoadBankMenuSlide " + ex.Message.ToString());
            }
        }

        private async void LoadSaveBankMenuSlide(List<string> objCommandParameter, List<int> Index)
        {
            try
            {
                // Only the first item of each list is used; an empty list makes First throw, so
                // the catch logs it and no field changes. For Index [2], every field below is read
                // from objdetails[2]. If the index is out of range, the fields set before the
                // failing read keep their new values.
                vm.SelectedBankName = objCommandParameter.First();
                vm.BankIndex = Index.First();
                vm.BankName = _BankDetailList.objdetails[vm.BankIndex].BankName;
                vm.AccountName = _BankDetailList.objdetails[vm.BankIndex].AccountName;
                vm.AccountNumber = _BankDetailList.objdetails[vm.BankIndex].AccountNo;
                vm.IFSCCode = _BankDetailList.objdetails[vm.BankIndex].IFSC_Code;
                vm.BranchName = _BankDetailList.objdetails[vm.BankIndex].Branch;
                vm.UserCity = _BankDetailList.objdetails[vm.BankIndex].City;
                vm.AccountType = _BankDetailList.objdetails[vm.BankIndex].AccountType;
                vm.ShowBankAddress = _BankDetailList.objdetails[vm.BankIndex].Address;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Cashier-LoadSaveBankMenuSlide " + ex.Message.ToString());
            }
        }

        private async void LoadWithdrawBankMenuSlide(List<string> objBankDetails)
        {
            try
            {
                // The list holds the bank name, the IFSC code, then optionally the account number
                // and account name. With exactly two items the account fields are cleared. With
                // three items the read at [3] throws after BankAccountNumber is already set.
                vm.SavedBankName = objBankDetails[0];
                vm.WithdrawIFSCCode = objBankDetails[1];
                if (objBankDetails.Count > 2)
                {
                    vm.BankAccountNumber = objBankDetails[2];
                    vm.BankAccountName = objBankDetails[3];
                }
                else
                {
                    vm.BankAccountNumber = string.Empty;
                    vm.BankAccountName = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Cashier-LoadWithdrawBankMenuSlide " + ex.Message.ToString());
            }
        }

        private async void OnTapSelectBank()
        {
            try
            {
                try
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        // Sends a tab-separated, newline-terminated line of the command, the
                        // user's email and the skin ID, followed by a CREDITINFO request, in that
                        // order.
                        App.objMainUserViewModel.objAsyncSocketClient.SendCommand.Execute(string.Format("REFILLPLAYMONEY\t" +
                           App.objMainUserViewModel.UserEmail + "\t" + App.objMainUserViewModel.SkinID + "\n"));
                        App.objMainUserViewModel.objAsyncSocketClient.SendCommand.Execute(string.Format("CREDITINFO\n"));
                        // The toast is shown as soon as the commands are issued, without waiting
                        // for any reply.
                        CustomToast.ShortMessage(App.translateExtension.TranslateTextValue("TMsgChipsNotAvalible"));
                    });
                }
                catch (Exception ex)
                {
                    ModCommon.TraceLog("Error IPhoneMenuOption OnDashboardClick" + ex.Message.ToString());
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Cashier-OnTapSelectBank " + ex.Message.ToString());
            }
        }

        private async System.Threading.Tasks.Task PopupCloseCommand()
        {
            try
            {
                // If the email is not verified, closing the popup leaves the tabs as they are.
                if (App.objMainUserViewModel.IsEmailVerified)
                {
                    SetTabs(BindEmailFromTab);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Cashier-PopupCloseCommand " + ex.Message.ToString());
            }
        }
    }
}
