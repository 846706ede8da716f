/*
 * Shows a popup where a player enters first and last name, PAN and Aadhaar numbers and picks two
 * scanned images, all held in one CashierViewModel that the page owns and binds to. Text-change
 * handlers trim or filter each entry in the view model as it is typed. The two image pickers check
 * each chosen file's size and then either record its path on the view model or reset that slot.
 * Submit picks an insert or update from the current KYC status and awaits the view model's save.
 * When the view model signals success, the page raises PopupClose and then pops itself off the
 * popup stack.
 */
using Rg.Plugins.Popup.Services;
using BriteNo.NativeControls;
using BriteNo.ViewModels.Cashier;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BriteNo.UtilityClasses;
using Xamarin.Forms.Shapes;
using System;
using BriteNo.Models;
using System.Text.RegularExpressions;
using BriteNo.Views.CocossharpGameTable.POPUPPAGES;

namespace BriteNo.Views.Cashier
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UploadKYCDocument : Rg.Plugins.Popup.Pages.PopupPage
    {
        /// <summary>
        /// Owned by this page and used as its BindingContext, so every entry and handler reads and
        /// writes the same instance.
        /// </summary>
        CashierViewModel vm = new CashierViewModel();
        /// <summary>
        /// Matches only a non-empty run of ASCII letters, so an empty name or any digit, space or
        /// accented letter fails it.
        /// </summary>
        Regex RegexAcctName = new Regex("^[a-zA-Z]+$");
        /// <summary>
        /// Bytes per megabyte, used by GetFileSize both as the lower bound for checking and as the
        /// divisor that converts bytes to megabytes.
        /// </summary>
        double MaxLength = 1024 * 1024; // 1024 * 1024 == 1mb
        /// <summary>
        /// Holds the formatted megabyte figure from the most recent GetFileSize call that reached
        /// the check.
        /// </summary>
        String size = null;
        public UploadKYCDocument(object DocStatus)
        {
            // Starts the PAN as an empty string so PanNumber_TextChanged can read its Length
            // without it being null.
            vm.PANCardNumber = "";
            vm.KYCStatus = (string)DocStatus;
            BindingContext = vm;
            InitializeComponent();

            // Handlers are attached after InitializeComponent, because only then do the named
            // entry controls exist.
            lblPanNo.TextChanged += PanNumber_TextChanged;
            lblAdharNo.TextChanged += AdharNumber_TextChanged;
            // Fires after the view model finishes a save, which closes the popup through
            // OnSuccesfullyUpload.
            vm.Success += () => 
            {
                OnSuccesfullyUpload();
            };

            txt_FirstName.TextChanged += txtFirstName_TextChanged;
            txt_LastName.TextChanged += txtLastName_TextChanged;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The note is rebuilt and reassigned to the view model every time the page appears.
            string KycNote;
            KycNote = "Player FirstName and LastName should match with Pan Card details.\n";
            KycNote += "PAN must match the PAN linked to Bank account.\n";
            KycNote += "Please upload valid KYC document(s) to process your withdrawal request.\n";
            KycNote += "1.File1 : Scanned copy of Pan Card.\n";
            KycNote += "2.File2 : Scanned copy of Aadhar Card.\n";
            KycNote += "3.Scanned file valid extensions are .jpg and .png\n";
            KycNote += "4.Scanned file size must be less than 2MB.";
            vm.KYCNote = KycNote;
        }

        public event PopupCloseDelegate PopupClose;

        private void OnSuccesfullyUpload()
        {
            try
            {
                // Subscribers run before the page is popped, so they see it still open.
                if (PopupClose != null)
                    PopupClose();

                OnClosePopup();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Cashier UploadKYCDocument -OnClosePopup " + ex.Message.ToString());
            }
        }
        private void OnClosePopup()
        {
            try
            {
                // Pops only when a popup is on the stack; PopAsync is not awaited, so this catch
                // sees only exceptions thrown before its first await.
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    PopupNavigation.Instance.PopAsync(true);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Cashier UploadKYCDocument -OnClosePopup " + ex.Message.ToString());
            }
        }

        public void OnDelete1Click(System.Object sender, System.EventArgs args)
        {
            try
            {
                // Returns slot 1 to its empty state: placeholder image, no path, and the image
                // bytes zeroed in place, keeping the array's length.
                KYCDocument1.Source = "AddFiles";
                vm.Doc1Path = "";
                if (vm.ImageArray != null)
                {
                    Array.Clear(vm.ImageArray, 0, vm.ImageArray.Length);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Cashier UploadKYCDocument - OnDelete1Click " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// OnDelete2Click button clicked event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public void OnDelete2Click(System.Object sender, System.EventArgs args)
        {
            try
            {
                // Same reset as OnDelete1Click, applied to the second slot and ImageArray1.
                KYCDocument2.Source = "AddFiles";
                vm.Doc2Path = "";
                if (vm.ImageArray1 != null)
                {
                    Array.Clear(vm.ImageArray1, 0, vm.ImageArray1.Length);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Cashier UploadKYCDocument -OnDelete2Click " + ex.Message.ToString());
            }
        }

        private void PanNumber_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Caps the PAN at 10 characters by keeping the first ten; for example, pasting 12
                // characters keeps characters 1 to 10.
                if (vm.PANCardNumber.Length > 10)
                {
                    vm.PANCardNumber = vm.PANCardNumber.Remove(10);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Cashier UploadKYCDocument -PanNumber_TextChanged " + ex.Message.ToString());
            }
        }
        private void AdharNumber_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Caps the Aadhaar number at 12 characters in the same way.
                if (vm.AdharCardNumber.Length > 12)
                {
                    vm.AdharCardNumber = vm.AdharCardNumber.Remove(12);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Cashier UploadKYCDocument -AdharNumber_TextChanged " + ex.Message.ToString());
            }
        }

        public async void OnSubmitButton(System.Object sender, System.EventArgs args)
        {
            try
            {
                // A status of "NS" or an empty string creates a new record; any other value, null
                // included, updates the existing one.
                if (vm.KYCStatus == "NS" || vm.KYCStatus == "")
                {
                    vm.OperationType = "Insert";
                }
                else
                {
                    vm.OperationType = "Update";
                }

               await  vm.SaveKycDocument();

            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Cashier UploadKYCDocument -OnSubmitButton " + ex.Message.ToString());
            }
        }
        public void OnBtnClosePopup(System.Object sender, System.EventArgs args)
        {
            OnClosePopup();
        }
        public void OnImageClick(System.Object sender, System.EventArgs args)
        {
            try
            {
                // The cropper reports the chosen file path through Success; the handling runs on
                // the main thread because it changes the KYCDocument1 image.
                new ImageCropper
                {
                    AspectRatioX = 0,
                    AspectRatioY = 0,
                    Success = (imageFile) =>
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            // A non-empty path is accepted only if GetFileSize passes; an empty
                            // path simply resets the slot without touching ImageArray.
                            if (imageFile != "")
                            {
                                if (GetFileSize(new System.IO.FileInfo(imageFile).Length) == true)
                                {
                                    KYCDocument1.Source = "Check.png";
                                    vm.Doc1Path = imageFile;
                                }
                                else
                                {
                                    // An oversized file leaves slot 1 fully reset, as
                                    // OnDelete1Click does.
                                    KYCDocument1.Source = "AddFiles";
                                    vm.Doc1Path = "";
                                    if (vm.ImageArray != null)
                                    {
                                        Array.Clear(vm.ImageArray, 0, vm.ImageArray.Length);
                                    }
                                }
                            }
                            else
                            {
                                KYCDocument1.Source = "AddFiles";
                                vm.Doc1Path = "";
                            }
                        });
                    }
                }.Show(this);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Cashier UploadKYCDocument -OnImageClick " + ex.Message.ToString());
            }
        }
        public void OnKYCDocument2(System.Object sender, System.EventArgs args)
        {
            try
            {
                // Same flow as OnImageClick, but it fills the second slot, Doc2Path and
                // ImageArray1.
                new ImageCropper
                {
                    AspectRatioX = 0,
                    AspectRatioY = 0,
                    Success = (imageFile) =>
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            if (imageFile != "")
                            {
                                if (GetFileSize(new System.IO.FileInfo(imageFile).Length) == true)
                                {
                                    KYCDocument2.Source = "Check.png";
                                    vm.Doc2Path = imageFile;
                                }
                                else
                                {
                                    KYCDocument2.Source = "AddFiles";
                                    vm.Doc2Path = "";
                                    if (vm.ImageArray1 != null)
                                    {
                                        Array.Clear(vm.ImageArray1, 0, vm.ImageArray1.Length);
                                    }
                                }
                            }
                            else
                            {
                                KYCDocument2.Source = "AddFiles";
                                vm.Doc2Path = "";
                            }
                        });
                    }
                }.Show(this);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Cashier UploadKYCDocument -OnKYCDocument2 " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Returns true unless the file is at least 1 MB and its size in megabytes, formatted to
        /// two decimals, is above 3. Example: 3670016 bytes gives "3.5", so the result is false and
        /// a toast is shown; 2621440 bytes gives "2.5", which passes; anything under 1048576 bytes
        /// is never checked. If formatting or parsing throws, the exception is logged and the file
        /// is accepted.
        /// </summary>
        public bool GetFileSize(double legnth)
        {
            bool ReturnResult = true;
            try
            {
                if (legnth >= MaxLength)
                {
                    this.size = String.Format("{0:##.##}", legnth / MaxLength);
                    if (Convert.ToDouble(size) > 3)
                    {
                        ReturnResult = false;
                        CustomToast.ShortMessage(App.translateExtension.TranslateTextValue("TMsgDocSizeGreterMsg"));
                    }
                }

            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Cashier-CheckAddBankValidation " + ex.Message.ToString());
            }
            return ReturnResult;
        }

        private void txtFirstName_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Names longer than 30 characters are cut to 30; otherwise, a name that fails the
                // letters-only regex loses its last character, so typing "Ann1" leaves "Ann".
                if (vm.PlayerFirstName.Length > 30)
                {
                    vm.PlayerFirstName = vm.PlayerFirstName.Remove(30);
                }
                else if (!this.RegexAcctName.IsMatch(vm.PlayerFirstName))
                {
                    // Guards the empty name, which fails the regex but has no character to remove.
                    if (vm.PlayerFirstName.Length - 1 >= 0)
                        vm.PlayerFirstName = vm.PlayerFirstName.Remove(vm.PlayerFirstName.Length - 1);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error UploadKYCDocument-txtFirstName_TextChanged " + ex.Message.ToString());
            }
        }

        private void txtLastName_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Same length cap and letters-only filter as the first name, applied to the last
                // name.
                if (vm.PlayerLastName.Length > 30)
                {
                    vm.PlayerLastName = vm.PlayerLastName.Remove(30);
                }
                else if (!this.RegexAcctName.IsMatch(vm.PlayerLastName))
                {
                    if (vm.PlayerLastName.Length - 1 >= 0)
                        vm.PlayerLastName = vm.PlayerLastName.Remove(vm.PlayerLastName.Length - 1);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error UploadKYCDocument-txtLastName_TextChanged " + ex.Message.ToString());
            }
        }
        protected override bool OnBackButtonPressed()
        {
            // Clearing Content drops the page's visual tree, and returning false lets the default
            // back navigation go ahead.
            Content = null; // important to clean memory when close
            return false;
        }
    }
}
