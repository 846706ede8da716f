/*
 * Handles the cashier page's bank and document actions. It fills the withdrawal-bank dropdown from
 * the view model's saved banks and stores a picked bank-document image in view-model fields, or
 * clears it again. It also sends quick-action taps to the view model's deposit, withdraw, redeem,
 * KYC and bank-save calls. The handlers share the page's vm and clear WithdrawMsg and
 * IsShowWithdrawMsg before most server calls so an old message does not stay on screen. Most
 * handlers catch exceptions and write them to the trace log instead of showing them.
 */
using BriteNo.NativeControls;
using BriteNo.UtilityClasses;
using BriteNo.ViewModels.Cashier;
using System;
using System.Collections.Generic;
using System.IO;
using Xamarin.Forms;

namespace BriteNo.Views.Cashier
{
    public partial class CashierHomePage : ContentPage
    {
        public async void OnTapSelectBank(object sender, EventArgs args)
        {
            try
            {
                // Reloads the saved banks on every tap so the dropdown includes banks saved since
                // the page opened.
                await vm.GetSavedBanksList();
                vm.WithdrawMsg = "";
                vm.IsShowWithdrawMsg = false;
                List<string> objCommandParameter = new List<string>();
                List<int> Index = new List<int>();
                int index = -1;
                foreach (Models.Common.KeyValueItem itm in vm.SavedBanksList)
                {
                    // Builds the visible label, for example KeyName "Bank A" with KeyCardNo "1234"
                    // gives "Bank A [ 1234 ]".
                    objCommandParameter.Add(itm.KeyName + " [ " + itm.KeyCardNo + " ]");
                    if (vm.BankName == itm.KeyName) { index = Convert.ToInt32(itm.KeyValue); }
                    // Keeps Index parallel to the labels, so position i in both lists is the same
                    // bank. A KeyValue that is not an integer throws here, the catch below logs
                    // it, and the dropdown is not updated.
                    Index.Add(Convert.ToInt32(itm.KeyValue));
                }
                LoadSaveBankMenuSlide(objCommandParameter, Index);
            }
            catch (Exception e)
            {
                ModCommon.TraceLog("Error Cashier-OnTapSelectBank: " + e.Message);
            }
            
        }

        public async void LoadSaveBankMenuSlide(List<string> objCommandParameter, List<int> Index)
        {

            try
            {
                // The two sources are read as a pair, so both lists must have the same length and
                // order.
                DroupDownWithdrawBanks.ItemDataSource = objCommandParameter;
                DroupDownWithdrawBanks.IndexDataSource = Index;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error: " + ex.StackTrace);
            }
        }

        public void OnUploadBankDocImageClick(object sender, EventArgs args)
        {
            try
            {
                ImageCropper imageCropper = new ImageCropper
                {
                    Success = (imageFile) =>
                    {
                        // The cropper callback sets bound view-model properties, so the work is
                        // moved to the main thread.
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            try
                            {
                                // Only Android checks the size and takes the real file name. iOS
                                // stores the image without a size check and under the fixed name
                                // "BankDoc1".
                                if (Device.RuntimePlatform == "Android")
                                {
                                    byte[] imgbytes = File.ReadAllBytes(imageFile);
                                    double fileLength = imgbytes.Length;
                                    // If the file is too large, GetFileSize has already shown the
                                    // warning, and the earlier image fields stay as they were.
                                    if (GetFileSize(fileLength))
                                    {
                                        vm.BankDocImg = ImageSource.FromFile(imageFile);

                                        // Takes the last path segment as the file name, for
                                        // example "/storage/docs/id.jpg" gives "id.jpg".
                                        string[] strarrary = imageFile.Split('/');
                                        vm.BankDocPathName = strarrary[strarrary.Length-1];
                                        vm.BankDocImageArray= File.ReadAllBytes(imageFile);
                                    }
                                }
                                else if (Device.RuntimePlatform == "iOS")
                                {                                        
                                   vm.BankDocImg = ImageSource.FromFile(imageFile);
                                   vm.BankDocPathName = "BankDoc1";
                                   vm.BankDocImageArray = File.ReadAllBytes(imageFile);                                    
                                }

                            }
                            catch (Exception ex)
                            {
                                ModCommon.TraceLog("Error Cashier - OnUploadBankDocImageClick[INNER] " + ex.Message);
                            }
                        });
                    },
                    AspectRatioX = 0,
                    AspectRatioY = 0
                };
                imageCropper.Show(this);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Cashier - OnUploadBankDocImageClick " + ex.Message);
            }
        }

        public void OnDeleteBankDocImageClick(object sender, EventArgs args)
        {
            try
            {
                // Puts back the placeholder asset in the image slot.
                vm.BankDocImg = "AddFiles.png";
                // The null check covers the case where no image was ever picked, because
                // Array.Clear would throw on null.
                if (vm.BankDocImageArray != null)
                {
                    // Sets the bytes to zero in place. The array keeps its length and is not set
                    // to null.
                    Array.Clear(vm.BankDocImageArray, 0, vm.BankDocImageArray.Length);
                }
                vm.BankDocPathName = "";
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Cashier - OnDeleteBankDocImageClick " + ex.Message);
            }
        }

        async void OnActionPendingReq()
        {
            
        }
        /// <summary>
        /// Returns true unless the length is at least maxSizeInBytes and the ratio, rounded to two
        /// decimals, is above 2.0. If anything throws, the result stays true.
        /// </summary>
        public bool GetFileSize(double legnth)
        {
            double changedBytes;
            string outputResult;
            bool isValid = true;
            try
            {
                // Anything smaller than maxSizeInBytes passes without further work.
                if (legnth >= maxSizeInBytes)
                {
                    changedBytes = legnth / maxSizeInBytes;
                    // For example, 2.004 times the limit formats as "2" and passes, while 2.5
                    // times the limit formats as "2.5" and is rejected.
                    outputResult = String.Format("{0:##.##}", changedBytes);
                    if (Convert.ToDouble(outputResult) > 2.0)
                    {
                        isValid = false;

                        vm.WithdrawMsg = App.translateExtension.TranslateTextValue("TMsgDocSizeGreterMsg");
                        vm.IsShowWithdrawMsg = true;
                        CustomToast.ShortMessage(App.translateExtension.TranslateTextValue("TMsgDocSizeGreterMsg"));
                    }
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Cashier-GetFileSize " + ex.Message);
            }
            return isValid;
        }
        async void OnQuickActionClick(object sender, EventArgs args)
        {
            try
            {
                // The cast uses as, so any other event-args type gives null here. The first
                // Parameter read then throws, and the outer catch logs it.
                var pn_var = args as TouchEffect.EventArgs.TouchCompletedEventArgs;
                // These preset amounts are copied unchanged into DepositAmount.
                if (Convert.ToString(pn_var.Parameter) == "5000"
                   || Convert.ToString(pn_var.Parameter) == "10000"
                   || Convert.ToString(pn_var.Parameter) == "25000"
                   || Convert.ToString(pn_var.Parameter) == "50000"
                   || Convert.ToString(pn_var.Parameter) == "100000")
                {
                    vm.DepositAmount = Convert.ToString(pn_var.Parameter);
                }
                else if (Convert.ToString(pn_var.Parameter) == "SetTabADDBANK")
                {
                    SetTabs("ADDBANK");
                }
                else if (Convert.ToString(pn_var.Parameter) == "SAVEBANK")
                {
                    vm.WithdrawMsg = "";
                    vm.IsShowWithdrawMsg = false;
                    // Saves the bank first and then reloads the list so the new bank appears. Here
                    // the dropdown gets the KeyValueItem objects directly, not the "Name [ card ]"
                    // labels.
                    await vm.GetBankDetailsSave();
                    await vm.GetSavedBanksList();
                    DroupDownWithdrawBanks.ItemDataSource = vm.SavedBanksList;
                    this.DroupDownWithdrawBanks.BindingContext = vm.SavedBanksList;
                }
                else if (Convert.ToString(pn_var.Parameter) == "GETDEPOSIT")
                {
                    vm.WithdrawMsg = "";
                    vm.IsShowWithdrawMsg = false;
                    await vm.GetDepositAmount();
                }
                else if (Convert.ToString(pn_var.Parameter) == "REDEEMVIPPOINTS")
                {
                    // Disables the button and clears the permission flag during the call to stop
                    // repeated redeems. Both are restored, and VIPChips is zeroed, only after
                    // RedeemVIPPoints returns without throwing.
                    btnRedeemVipPoints.IsEnabled = false;
                    App.objMainUserViewModel.IsAllowRedeemvipChips = false;
                    vm.WithdrawMsg = "";
                    vm.IsShowWithdrawMsg = false;
                    await vm.RedeemVIPPoints();

                    App.objMainUserViewModel.VIPChips = 0;
                    btnRedeemVipPoints.IsEnabled = true;
                }
                else if (Convert.ToString(pn_var.Parameter) == "SAVEKYCDOCUMENT")
                {
                    // The inner try logs KYC save failures under their own tag before the outer
                    // handler could see them.
                    try
                    {
                        vm.WithdrawMsg = "";
                        vm.IsShowWithdrawMsg = false;
                        await vm.SaveKycDocument();
                    }
                    catch (Exception ex)
                    {
                        ModCommon.TraceLog("Error Cashier-SAVEKYCDOCUMENT " + ex.Message);
                    }
                }
                else if (Convert.ToString(pn_var.Parameter) == "OnBtnWITHDRAW")
                {
                    try
                    {
                        vm.WithdrawMsg = "";
                        vm.IsShowWithdrawMsg = false;
                        await vm.GetCashOutAmount();
                    }
                    catch (Exception ex)
                    {
                        ModCommon.TraceLog("Error Cashier-ONBTNWITHDRAWClick " + ex.Message);
                    }
                }               
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Cashier-OnQuickActionClick " + ex.Message);
            }
        }

        async void OnChangeEmailId(object sender, EventArgs e)
        {
            // This call has no try block, so an exception from ChangeEmailAddress is not caught in
            // this handler.
            await vm.ChangeEmailAddress();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }
    }
}
