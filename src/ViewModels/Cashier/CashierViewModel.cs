/*
 * Backs the cashier pages. Pages set the bound form properties and then call an async action,
 * which builds a fresh CashierFilter, sends it through CallAPI and copies a successful reply back
 * into properties, the shared main user view model or an event. CallAPI is the one path to the web
 * service: it shows the loader during the call and turns a failed or unreadable reply into the
 * shown message and null. Replies that change the balance go through UpdateBalance. A withdrawal
 * takes two calls in order: GetCashOutAmount checks it, then SavePlayerBankRequestRules sends it
 * using the same fields.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using BriteNo.Models;
using BriteNo.Models.Common;
using BriteNo.UtilityClasses;
using BriteNo.WebCall;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;

namespace BriteNo.ViewModels.Cashier
{
    /// <summary>
    /// The cashier's tabs (dashboard, deposit, withdraw, redeem, KYC, add bank, e-mail): the form fields the pages bind
    /// and the web API calls behind each action. Every reply carries Status and Message; a failed one is shown as WithdrawMsg.
    /// </summary>
    public class CashierViewModel : ChangePropertyClass
    {
        /// <summary>A bank the player can add an account with (BankListPopup and the add-bank drop-down).</summary>
        public class AllBanks : ChangePropertyClass
        {
            /// <summary>
            /// BankID and MyBankName are filled from each entry of the GetAllBanksList reply; Value
            /// and DisplayString give them again under the names the drop-down reads.
            /// </summary>
            public string BankID { get; set; }
            public string MyBankName { get; set; }
            /// <summary>
            /// The bank's position in AllBanksList, set by GetAllBanksList after the list is read;
            /// the first bank gets 0.
            /// </summary>
            public int Index { get; set; }
            /// <summary>
            /// The two opacities start at 1 and 0 and notify on change, so the page can change them
            /// per row after the list is loaded.
            /// </summary>
            int _ImageOpacity1 = 1, _ImageOpacity2;
            public int ImageOpacity1 { get { return _ImageOpacity1; } set { SetProperty(ref _ImageOpacity1, value); } }
            public int ImageOpacity2 { get { return _ImageOpacity2; } set { SetProperty(ref _ImageOpacity2, value); } }
            public string DisplayString => MyBankName;
            public string Value => BankID;
        }

        /// <summary>A KYC document was saved.</summary>
        public event Action Success;
        /// <summary>A deposit order was made: the address of its payment page.</summary>
        public event Action<string> OpenDepositPage;
        /// <summary>A withdrawal was checked: what it comes to, for the player to confirm.</summary>
        public event Action<WithdrawConditionsData> ShowWithdrawConfirmPopup;

        /// <summary>
        /// At the start the page is enabled, and deposit, withdraw, the withdraw amount box and
        /// saved-bank editing are allowed; the loader, the message and the pending-request flag
        /// start off.
        /// </summary>
        bool _IsEnablePage = true, _IsShowWithdrawMsg, _IsAllowDeposit = true, _IsAllowWithdraw = true, _IsShowLoadrPage, _IsEnabledWithdrawtextbox = true, _IsPendingReqTransExists, _IsShowSavedBankEdit = true;
        /// <summary>
        /// The gateway name here is what every deposit sends unless the page changes
        /// PaymentGatewayType.
        /// </summary>
        string _WithdrawMsg = "", _TabTitle = "", _DepositAmount = "", _DepositPromocode = "", _PaymentGatewayType = "PayUMoney", _WithdrawAmount = "", _Password = "";
        string _PlayerFirstName = "", _PlayerLastName = "", _PANCardNumber = "", _AdharCardNumber = "", _Doc1Path = "", _Doc2Path = "", _BankDocPathName = "", _KYCStatus = "", _KYCNote = "";
        string _OldEmailId = "", _NewEmailId = "", _AddBankSelBankName = "", _AddBankSelBankID = "", _AccountName = "", _AccountNumber = "", _IFSCCode = "", _BranchName = "";
        /// <summary>
        /// The saved bank starts as a placeholder name and a masked account number.
        /// </summary>
        string _WithdrawAccountNo = "", _WithdrawSelBankID = "", _WithdrawSelBankName = "", _WithdrawDocumentID = "", _SavedBankName = "Select Bank", _SavedAccountNumber = "***************", _WithdrawAcctNo = "", _WithdrawIFSCCode = "";
        double _AvailableCredit;
        GridLength _CashWExplblRowHeight = GridLength.Auto;
        /// <summary>
        /// The placeholder picture for the bank document; GetBankDetailsSave puts it back after a
        /// successful save.
        /// </summary>
        ImageSource _BankDocImg = "AddFiles.png";
        /// <summary>
        /// The lists start empty, not null, so bindings have a list before the first reply arrives.
        /// </summary>
        IEnumerable<KeyValueItem> _SavedBanksList = new List<KeyValueItem>();
        List<AllBanks> _AllBanksList = new List<AllBanks>();
        ObservableCollection<TransactionHistory> _TransactionHistoryList = new ObservableCollection<TransactionHistory>();
        ObservableCollection<RedeemPointsStructure> _RedeemPointsList = new ObservableCollection<RedeemPointsStructure>();

        public bool IsEnablePage { get { return _IsEnablePage; } set { SetProperty(ref _IsEnablePage, value); } }
        public bool IsShowWithdrawMsg { get { return _IsShowWithdrawMsg; } set { SetProperty(ref _IsShowWithdrawMsg, value); } }
        public string WithdrawMsg { get { return _WithdrawMsg; } set { SetProperty(ref _WithdrawMsg, value); } }
        public string TabTitle { get { return _TabTitle; } set { SetProperty(ref _TabTitle, value); } }
        public bool IsAllowDeposit { get { return _IsAllowDeposit; } set { SetProperty(ref _IsAllowDeposit, value); } }
        public bool IsAllowWithdraw { get { return _IsAllowWithdraw; } set { SetProperty(ref _IsAllowWithdraw, value); } }
        public bool IsShowLoadrPage { get { return _IsShowLoadrPage; } set { SetProperty(ref _IsShowLoadrPage, value); } }
        public bool IsEnabledWithdrawtextbox { get { return _IsEnabledWithdrawtextbox; } set { SetProperty(ref _IsEnabledWithdrawtextbox, value); } }
        public bool IsPendingReqTransExists { get { return _IsPendingReqTransExists; } set { SetProperty(ref _IsPendingReqTransExists, value); } }
        public bool IsShowSavedBankEdit { get { return _IsShowSavedBankEdit; } set { SetProperty(ref _IsShowSavedBankEdit, value); } }
        public string DepositAmount { get { return _DepositAmount; } set { SetProperty(ref _DepositAmount, value); } }
        public string DepositPromocode { get { return _DepositPromocode; } set { SetProperty(ref _DepositPromocode, value); } }
        public string PaymentGatewayType { get { return _PaymentGatewayType; } set { SetProperty(ref _PaymentGatewayType, value); } }
        public string WithdrawAmount { get { return _WithdrawAmount; } set { SetProperty(ref _WithdrawAmount, value); } }
        public string Password { get { return _Password; } set { SetProperty(ref _Password, value); } }
        public double AvailableCredit { get { return _AvailableCredit; } set { SetProperty(ref _AvailableCredit, value); } }
        public GridLength CashWExplblRowHeight { get { return _CashWExplblRowHeight; } set { SetProperty(ref _CashWExplblRowHeight, value); } }
        /// <summary>
        /// The four KYC setters turn null into an empty string, so a GetKYCStatus reply that lacks
        /// one of these keys still leaves text that SaveKycDocument can send.
        /// </summary>
        public string PlayerFirstName { get { return _PlayerFirstName; } set { SetProperty(ref _PlayerFirstName, value ?? ""); } }
        public string PlayerLastName { get { return _PlayerLastName; } set { SetProperty(ref _PlayerLastName, value ?? ""); } }
        public string PANCardNumber { get { return _PANCardNumber; } set { SetProperty(ref _PANCardNumber, value ?? ""); } }
        public string AdharCardNumber { get { return _AdharCardNumber; } set { SetProperty(ref _AdharCardNumber, value ?? ""); } }
        public string Doc1Path { get { return _Doc1Path; } set { SetProperty(ref _Doc1Path, value); } }
        public string Doc2Path { get { return _Doc2Path; } set { SetProperty(ref _Doc2Path, value); } }
        /// <summary>
        /// ImageArray and ImageArray1 are filled by SaveKycDocument from Doc1Path and Doc2Path.
        /// BankDocImageArray is read by GetBankDetailsSave and cleared after it succeeds. None of
        /// the three notifies the page.
        /// </summary>
        public byte[] ImageArray { get; set; }
        public byte[] ImageArray1 { get; set; }
        public byte[] BankDocImageArray { get; set; }
        public ImageSource BankDocImg { get { return _BankDocImg; } set { SetProperty(ref _BankDocImg, value); } }
        public string BankDocPathName { get { return _BankDocPathName; } set { SetProperty(ref _BankDocPathName, value); } }
        public string KYCStatus { get { return _KYCStatus; } set { SetProperty(ref _KYCStatus, value); } }
        public string KYCNote { get { return _KYCNote; } set { SetProperty(ref _KYCNote, value); } }
        /// <summary>
        /// Sent as it stands by SaveKycDocument; no code here changes it from Insert.
        /// </summary>
        public string OperationType { get; set; } = "Insert";
        public string OldEmailId { get { return _OldEmailId; } set { SetProperty(ref _OldEmailId, value); } }
        public string NewEmailId { get { return _NewEmailId; } set { SetProperty(ref _NewEmailId, value); } }
        public string AddBankSelBankName { get { return _AddBankSelBankName; } set { SetProperty(ref _AddBankSelBankName, value); } }
        public string AddBankSelBankID { get { return _AddBankSelBankID; } set { SetProperty(ref _AddBankSelBankID, value); } }
        public string AccountName { get { return _AccountName; } set { SetProperty(ref _AccountName, value); } }
        public string AccountNumber { get { return _AccountNumber; } set { SetProperty(ref _AccountNumber, value); } }
        public string IFSCCode { get { return _IFSCCode; } set { SetProperty(ref _IFSCCode, value); } }
        public string BranchName { get { return _BranchName; } set { SetProperty(ref _BranchName, value); } }
        public string BankName { get; set; } = "";
        public string WithdrawAccountNo { get { return _WithdrawAccountNo; } set { SetProperty(ref _WithdrawAccountNo, value); } }
        public string WithdrawSelBankID { get { return _WithdrawSelBankID; } set { SetProperty(ref _WithdrawSelBankID, value); } }
        public string WithdrawSelBankName { get { return _WithdrawSelBankName; } set { SetProperty(ref _WithdrawSelBankName, value); } }
        public string WithdrawDocumentID { get { return _WithdrawDocumentID; } set { SetProperty(ref _WithdrawDocumentID, value); } }
        public string SavedBankName { get { return _SavedBankName; } set { SetProperty(ref _SavedBankName, value); } }
        public string SavedAccountNumber { get { return _SavedAccountNumber; } set { SetProperty(ref _SavedAccountNumber, value); } }
        public string WithdrawAcctNo { get { return _WithdrawAcctNo; } set { SetProperty(ref _WithdrawAcctNo, value); } }
        public string WithdrawIFSCCode { get { return _WithdrawIFSCCode; } set { SetProperty(ref _WithdrawIFSCCode, value); } }
        public IEnumerable<KeyValueItem> SavedBanksList { get { return _SavedBanksList; } set { SetProperty(ref _SavedBanksList, value); } }
        public List<AllBanks> AllBanksList { get { return _AllBanksList; } set { SetProperty(ref _AllBanksList, value); } }
        public List<string> SavedBankSwipeItemList { get; set; }
        public ObservableCollection<ItemTile> SwipeItemList { get; set; }
        /// <summary>
        /// GetSavedBanksList replaces it as a whole. This property does not notify, so the page
        /// learns of pending requests through IsPendingReqTransExists.
        /// </summary>
        public PlayerPendingTransactions ObjPendingWithdrawTrans { get; set; } = new PlayerPendingTransactions();
        public ObservableCollection<TransactionHistory> TransactionHistoryList { get { return _TransactionHistoryList; } set { SetProperty(ref _TransactionHistoryList, value); } }
        public ObservableCollection<RedeemPointsStructure> RedeemPointsList { get { return _RedeemPointsList; } set { SetProperty(ref _RedeemPointsList, value); } }

        /// <summary>
        /// Every call starts from a new filter that holds the user's id, skin, e-mail (sent as
        /// NickName) and IP address from shared state. Fields set for one call therefore never
        /// carry over into another.
        /// </summary>
        CashierFilter NewFilter() => new CashierFilter
        {
            UserId = App.objMainUserViewModel.UserId,
            SkinId = App.objMainUserViewModel.SkinID,
            NickName = App.objMainUserViewModel.UserEmail,
            IPAddress = ModCommon.MyIPAddress
        };

        /// <summary>Calls the method; a failed reply (or none) is shown as the tab's message and gives null.</summary>
        async Task<JObject> CallAPI(string MethodName, CashierFilter Filter)
        {
            JObject reply = null;
            try
            {
                IsShowLoadrPage = true;
                reply = JObject.Parse(await WebServiceCall.GetDataFromAPI(MethodName, Filter));
                // Status decides the outcome. False gives the server's message and null. A reply
                // without Status also counts as failed, because the missing token casts to null
                // and null ?? true is true. Only Status true lets the reply through.
                if (!(bool?)reply["Status"] ?? true)
                {
                    ShowMessage((string)reply["Message"]);
                    reply = null;
                }
            }
            catch (Exception ex)
            {
                // Any exception, from the network call or from parsing a reply that isn't JSON, is
                // logged with the method name and shown as the translated generic message.
                ModCommon.TraceLog("Error CashierViewModel-" + MethodName + " " + ex.Message);
                ShowMessage(App.translateExtension.TranslateTextValue("TMsgSomethingWrong"));
                reply = null;
            }
            // The catch doesn't rethrow, so the loader comes down after success and failure alike.
            IsShowLoadrPage = false;
            return reply;
        }

        void ShowMessage(string Message)
        {
            WithdrawMsg = Message;
            // An empty or null message hides the message area instead of showing a blank one.
            IsShowWithdrawMsg = !string.IsNullOrEmpty(Message);
        }

        /// <summary>The balances as the reply gives them, and a CREDITINFO so the lobby shows the same.</summary>
        void UpdateBalance(JObject Reply)
        {
            // A balance is overwritten only when the reply carries it, so a reply without
            // PlayerChip leaves AvailableCredit as it was.
            if (Reply["PlayerChip"] != null)
            {
                App.objMainUserViewModel.PlayerChip = (double)Reply["PlayerChip"];
                AvailableCredit = App.objMainUserViewModel.PlayerChip;
            }
            // VIPChips is read as a double and cast, which cuts off the fraction: 12.7 becomes 12.
            if (Reply["VIPChips"] != null) App.objMainUserViewModel.VIPChips = (int)(double)Reply["VIPChips"];
            // CREDITINFO is sent even when the reply had neither field.
            App.objMainUserViewModel.objAsyncSocketClient.SendCommand.Execute("CREDITINFO\n");
        }

        public async Task ShowTransactionHistory()
        {
            // On failure CallAPI gives null and the old history stays in place.
            JObject reply = await CallAPI("ShowTransactionHistory", NewFilter());
            if (reply != null)
            {
                TransactionHistoryList = reply["Transactions"].ToObject<ObservableCollection<TransactionHistory>>();
            }
        }

        public async Task GetDepositAmount()
        {
            // The amount must parse in the current culture and be above zero. "0", "-5" or "abc"
            // stop here with a message and no call.
            if (!double.TryParse(DepositAmount, out double amount) || amount <= 0)
            {
                ShowMessage(App.translateExtension.TranslateTextValue("TMsgDepositAmtGreter0"));
                return;
            }
            var filter = NewFilter();
            // The text the player typed is sent, not the parsed number.
            filter.Amount = DepositAmount;
            filter.PromoCode = DepositPromocode;
            filter.PaymentGatewayType = PaymentGatewayType;
            // Deposit is disabled before the call so it can't be sent twice. Only a failed call
            // enables it again; a successful one leaves it off and raises the payment page.
            IsAllowDeposit = false;
            JObject reply = await CallAPI("GetDepositAmount", filter);
            if (reply == null)
            {
                IsAllowDeposit = true;
                return;
            }
            // App.PaymentType marks the payment as a deposit before the page opens.
            App.PaymentType = "DEPOSIT";
            OpenDepositPage?.Invoke((string)reply["PaymentURL"]);
        }

        /// <summary>Checks the withdrawal with the server, which answers what it comes to; the player confirms it in a popup.</summary>
        public async Task GetCashOutAmount()
        {
            // The same check as a deposit: only an amount that parses and is above zero reaches
            // the server.
            if (!double.TryParse(WithdrawAmount, out double amount) || amount <= 0)
            {
                ShowMessage(App.translateExtension.TranslateTextValue("TMsgWithdrawAmtGreter0"));
                return;
            }
            var filter = NewFilter();
            filter.Amount = WithdrawAmount;
            filter.Password = Password;
            filter.BankID = WithdrawSelBankID;
            // The bank and account sent are the ones chosen for withdrawal, not the add-bank
            // fields.
            filter.AccountNumber = WithdrawAccountNo;
            JObject reply = await CallAPI("GetCashOutAmount", filter);
            if (reply != null)
            {
                // Saved-bank editing is off while the confirm popup is up;
                // SavePlayerBankRequestRules turns it on again.
                IsShowSavedBankEdit = false;
                // Conditions is deserialised for the popup. Confirming must leave the withdraw
                // fields unchanged, since SavePlayerBankRequestRules reads them again.
                ShowWithdrawConfirmPopup?.Invoke(reply["Conditions"].ToObject<WithdrawConditionsData>());
            }
        }

        /// <summary>Sends the confirmed withdrawal request: the amount leaves the balance and waits as a pending request.</summary>
        public async Task SavePlayerBankRequestRules()
        {
            // Reads the same amount, password, bank and account fields as GetCashOutAmount, and
            // adds the bank name, document id and KYC names.
            var filter = NewFilter();
            filter.Amount = WithdrawAmount;
            filter.Password = Password;
            filter.BankID = WithdrawSelBankID;
            filter.BankName = WithdrawSelBankName;
            filter.AccountNumber = WithdrawAccountNo;
            filter.DocumentID = WithdrawDocumentID;
            filter.FirstName = PlayerFirstName;
            filter.LastName = PlayerLastName;
            JObject reply = await CallAPI("SavePlayerBankRequestRules", filter);
            // Editing is allowed again whether or not the request went through.
            IsShowSavedBankEdit = true;
            if (reply != null)
            {
                // On success the new balance is applied, the amount and password are cleared so
                // they can't be sent again, and the saved banks are reloaded to show the new
                // pending request.
                UpdateBalance(reply);
                WithdrawAmount = "";
                Password = "";
                ShowMessage((string)reply["Message"]);
                await GetSavedBanksList();
            }
        }

        /// <summary>The player's saved bank accounts, and the pending withdrawal requests.</summary>
        public async Task GetSavedBanksList()
        {
            JObject reply = await CallAPI("GetSavedBanksList", NewFilter());
            if (reply != null)
            {
                SavedBanksList = reply["Banks"].ToObject<List<KeyValueItem>>();
                ObjPendingWithdrawTrans = new PlayerPendingTransactions { ObjPendingTransactions = reply["PendingTransactions"].ToObject<List<PendingTransList>>() };
                // The flag follows the count: an empty PendingTransactions list gives false.
                IsPendingReqTransExists = ObjPendingWithdrawTrans.ObjPendingTransactions.Count > 0;
            }
        }

        public async Task GetAllBanksList()
        {
            JObject reply = await CallAPI("GetAllBanksList", NewFilter());
            if (reply != null)
            {
                var banks = reply["Banks"].ToObject<List<AllBanks>>();
                // Index numbers the banks in reply order: three banks get 0, 1 and 2.
                for (int i = 0; i < banks.Count; i++) banks[i].Index = i;
                AllBanksList = banks;
            }
        }

        /// <summary>Saves a new bank account of the player, with the bank document picked.</summary>
        public async Task GetBankDetailsSave()
        {
            var filter = NewFilter();
            filter.BankID = AddBankSelBankID;
            filter.BankName = AddBankSelBankName;
            filter.AccountName = AccountName;
            filter.AccountNumber = AccountNumber;
            filter.IFSCCode = IFSCCode;
            filter.DocumentName = BankDocPathName;
            // The document goes as Base64 text, or as an empty string when none was picked.
            filter.DocumentImage = BankDocImageArray == null ? "" : Convert.ToBase64String(BankDocImageArray);
            JObject reply = await CallAPI("GetBankDetailsSave", filter);
            if (reply != null)
            {
                ShowMessage((string)reply["Message"]);
                // After success the form is emptied and the document picture goes back to the
                // placeholder, ready for another account.
                AccountName = AccountNumber = IFSCCode = AddBankSelBankName = AddBankSelBankID = "";
                BankDocImg = "AddFiles.png";
                BankDocPathName = "";
                BankDocImageArray = null;
            }
        }

        public async Task GetRedeemPointsStructure()
        {
            JObject reply = await CallAPI("GetRedeemPointsStructure", NewFilter());
            if (reply != null)
            {
                RedeemPointsList = reply["Structure"].ToObject<ObservableCollection<RedeemPointsStructure>>();
                // The VIP points arrive with the structure and are cut to a whole number, as in
                // UpdateBalance.
                App.objMainUserViewModel.VIPChips = (int)(double)reply["VIPChips"];
            }
        }

        /// <summary>Turns the player's VIP points into credit by the redeem structure.</summary>
        public async Task RedeemVIPPoints()
        {
            // Only the user's identity is sent; the reply says what was credited, and it goes
            // through UpdateBalance.
            JObject reply = await CallAPI("RedeemVIPPoints", NewFilter());
            if (reply != null)
            {
                UpdateBalance(reply);
                ShowMessage((string)reply["Message"]);
            }
        }

        public async Task GetKYCStatus()
        {
            JObject reply = await CallAPI("GetKYCStatus", NewFilter());
            if (reply != null)
            {
                // The KYC status, note, numbers and names are refilled from the server, so the
                // form shows what it holds.
                KYCStatus = (string)reply["KYCStatus"];
                KYCNote = (string)reply["KYCNote"];
                PANCardNumber = (string)reply["PANCardNumber"];
                AdharCardNumber = (string)reply["AdharCardNumber"];
                PlayerFirstName = (string)reply["FirstName"];
                PlayerLastName = (string)reply["LastName"];
            }
        }

        public async Task SaveKycDocument()
        {
            var filter = NewFilter();
            // OperationType goes with the names and card numbers as the form holds them.
            filter.OperationType = OperationType;
            filter.FirstName = PlayerFirstName;
            filter.LastName = PlayerLastName;
            filter.PANCardNumber = PANCardNumber;
            filter.AdharCardNumber = AdharCardNumber;
            // The documents' pictures are read from the files picked.
            ImageArray = Doc1Path == "" ? null : System.IO.File.ReadAllBytes(Doc1Path);
            // An empty path sends an empty document string instead of reading a file.
            ImageArray1 = Doc2Path == "" ? null : System.IO.File.ReadAllBytes(Doc2Path);
            filter.Doc1Image = ImageArray == null ? "" : Convert.ToBase64String(ImageArray);
            filter.Doc2Image = ImageArray1 == null ? "" : Convert.ToBase64String(ImageArray1);
            JObject reply = await CallAPI("SaveKycDocument", filter);
            if (reply != null)
            {
                KYCStatus = (string)reply["KYCStatus"];
                // A success is shown as a toast rather than the tab message, and then Success is
                // raised for the page.
                CustomToast.ShortMessage((string)reply["Message"]);
                Success?.Invoke();
            }
        }

        public async Task ChangeEmailAddress()
        {
            var filter = NewFilter();
            filter.OldEmailId = OldEmailId;
            filter.NewEmailId = NewEmailId;
            JObject reply = await CallAPI("ChangeEmailAddress", filter);
            if (reply != null)
            {
                // The shared user's e-mail changes to the new address.
                App.objMainUserViewModel.UserEmailID = NewEmailId;
                // The server takes the new address as not verified yet.
                App.objMainUserViewModel.IsEmailVerified = false;
                // The new address becomes the current one, and the entry field is cleared for the
                // next change.
                OldEmailId = NewEmailId;
                NewEmailId = "";
                ShowMessage((string)reply["Message"]);
            }
        }

        /// <summary>The reference of the player's last deposit, shown once its payment went through.</summary>
        public async void GetRefrenceId()
        {
            // Declared async void, so a caller can't await it; CallAPI catches errors from the
            // call itself.
            JObject reply = await CallAPI("GetRefrenceId", NewFilter());
            if (reply != null)
            {
                // The balance in the reply is applied and announced through CREDITINFO, like the
                // other balance changes.
                UpdateBalance(reply);
                ShowMessage((string)reply["Message"]);
            }
        }
    }
}
