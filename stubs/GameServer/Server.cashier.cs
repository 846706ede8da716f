// Stands in for the game's servers: the cashier's web API (deposit orders and their payment page, withdrawal requests,
// saved banks, KYC, VIP redeem, e-mail, history), answered from the account and data/cashier.json.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BriteNo.GameServer
{
    public partial class Server
    {
        JObject cashier;
        readonly List<JObject> cashierTransactions = new List<JObject>(), savedBanks = new List<JObject>(), kycDocuments = new List<JObject>();
        int nextCashierId = 2000;

        void AddCashierMethods()
        {
            cashier = ReadJson<JObject>("cashier.json") ?? new JObject();
            cashierTransactions.AddRange((cashier["Transactions"] as JArray ?? new JArray()).Children<JObject>());
            savedBanks.AddRange((cashier["SavedBanks"] as JArray ?? new JArray()).Children<JObject>());
            ApiMethods["ShowTransactionHistory"] = b => Cashier(b, a => new { Status = true, Transactions = Transactions(a).OrderByDescending(t => (DateTime)t["DATE"]) });
            ApiMethods["GetDepositAmount"] = b => Cashier(b, a => Deposit(a, b));
            ApiMethods["UpdateTransaction"] = UpdateTransaction;
            ApiMethods["GetRefrenceId"] = b => Cashier(b, a =>
            {
                var last = Transactions(a).Where(t => (string)t["TYPE"] == "Deposit" && (string)t["Status"] == "Success").OrderByDescending(t => (DateTime)t["DATE"]).FirstOrDefault();
                return last == null ? Fail("No deposit yet.") : Balance(a, "Deposit reference: " + last["REFERENCE"], new { RefrenceId = (string)last["REFERENCE"] });
            });
            ApiMethods["GetCashOutAmount"] = b => Cashier(b, a => CheckWithdraw(a, b) ?? new { Status = true, Conditions = Conditions(a, Amount(b)) });
            ApiMethods["SavePlayerBankRequestRules"] = b => Cashier(b, a => CheckWithdraw(a, b) ?? Withdraw(a, b));
            ApiMethods["CancelPendingRequest"] = CancelPendingRequest;
            ApiMethods["GetSavedBanksList"] = b => Cashier(b, a => new
            {
                Status = true,
                Banks = Banks(a).Select((k, i) => new
                {
                    KeyName = (string)k["BankName"], KeyValue = i.ToString(), KeyCardNo = Mask((string)k["AccountNumber"]),
                    FirstName = (string)k["FirstName"], LastName = (string)k["LastName"], AccountNumber = (string)k["AccountNumber"],
                    BankID = (string)k["BankID"], BankName = (string)k["BankName"], DocumentID = (string)k["DocumentID"]
                }),
                PendingTransactions = Transactions(a).Where(t => (string)t["TYPE"] == "Withdraw" && (string)t["Status"] == "Pending").Select(t => new
                {
                    RequestId = (string)t["REFERENCE"], TransId = (string)t["TransId"], Amount = (double)t["Amount"], Status = (string)t["Status"], WithdrawDate = (DateTime)t["DATE"]
                })
            });
            ApiMethods["GetAllBanksList"] = b => Cashier(b, a => new { Status = true, Banks = cashier["Banks"] });
            ApiMethods["GetBankDetailsSave"] = b => Cashier(b, a => SaveBank(a, b));
            ApiMethods["GetRedeemPointsStructure"] = b => Cashier(b, a => new { Status = true, Structure = cashier["RedeemStructure"], VIPChips = a.VIPChips });
            ApiMethods["RedeemVIPPoints"] = b => Cashier(b, a => Redeem(a));
            ApiMethods["GetKYCStatus"] = b => Cashier(b, a =>
            {
                var k = Kyc(a);
                return new { Status = true, KYCStatus = (string)k?["KYCStatus"] ?? "NS", KYCNote = k == null ? "Upload your PAN and Aadhaar cards to withdraw." : "Your documents are " + ((string)k["KYCStatus"] == "P" ? "under review." : "approved."),
                             PANCardNumber = (string)k?["PANCardNumber"] ?? "", AdharCardNumber = (string)k?["AdharCardNumber"] ?? "", FirstName = (string)k?["FirstName"] ?? "", LastName = (string)k?["LastName"] ?? "" };
            });
            ApiMethods["SaveKycDocument"] = b => Cashier(b, a => SaveKyc(a, b));
            ApiMethods["ChangeEmailAddress"] = b => Cashier(b, a => ChangeEmail(a, b));
        }

        /// <summary>The request's player (UserId, else NickName) answers; an unknown one fails.</summary>
        object Cashier(JObject body, Func<Account, object> answer)
        {
            int id = (int?)body["UserId"] ?? 0;
            var account = Accounts.FirstOrDefault(a => id != 0 && a.UserId == id) ?? FindAccount((string)body["NickName"]);
            if (account == null) return Fail("Unknown player.");
            lock (account) return answer(account);
        }

        IEnumerable<JObject> Transactions(Account a) { lock (cashierTransactions) return cashierTransactions.Where(t => (string)t["UserEmail"] == a.UserEmail).ToList(); }
        IEnumerable<JObject> Banks(Account a) { lock (savedBanks) return savedBanks.Where(t => (string)t["UserEmail"] == a.UserEmail).ToList(); }
        JObject Kyc(Account a) { lock (kycDocuments) return kycDocuments.LastOrDefault(k => (string)k["UserEmail"] == a.UserEmail); }

        JObject AddTransaction(Account a, string type, double amount, string status, string reference = null)
        {
            var t = new JObject { ["UserEmail"] = a.UserEmail, ["TYPE"] = type, ["Amount"] = amount, ["DATE"] = DateTime.UtcNow, ["REFERENCE"] = reference ?? NextId("T"), ["Status"] = status };
            lock (cashierTransactions) cashierTransactions.Add(t);
            return t;
        }

        string NextId(string prefix) => prefix + System.Threading.Interlocked.Increment(ref nextCashierId);
        static double Amount(JObject b) => double.TryParse((string)b["Amount"], NumberStyles.Any, CultureInfo.InvariantCulture, out double v) ? v : 0;
        static string Mask(string number) => string.IsNullOrEmpty(number) || number.Length < 4 ? number : new string('*', number.Length - 4) + number.Substring(number.Length - 4);
        static object Balance(Account a, string message, object extra = null)
        {
            var reply = JObject.FromObject(new { Status = true, Message = message, PlayerChip = a.PlayerChip, VIPChips = a.VIPChips });
            if (extra != null) reply.Merge(JObject.FromObject(extra));
            return reply;
        }

        /// <summary>A deposit order, pending until its payment page reports the gateway's transaction (UpdateTransaction).</summary>
        object Deposit(Account a, JObject b)
        {
            double amount = Amount(b), min = (double?)cashier["MinDeposit"] ?? 0;
            if (a.IsPlayMoney) return Fail("Play-money accounts refill their chips instead of depositing.");
            if (amount < min) return Fail("The smallest deposit is " + Account.Num(min) + ".");
            var order = AddTransaction(a, "Deposit", amount, "Pending", NextId("ORD"));
            order["PromoCode"] = (string)b["PromoCode"] ?? "";
            order["Gateway"] = (string)b["PaymentGatewayType"] ?? "";
            return new { Status = true, OrderId = (string)order["REFERENCE"], PaymentURL = $"http://127.0.0.1:{HttpPort}/pay/{order["REFERENCE"]}" };
        }

        JObject FindOrder(string orderId) { lock (cashierTransactions) return cashierTransactions.FirstOrDefault(t => (string)t["TYPE"] == "Deposit" && (string)t["REFERENCE"] == orderId); }

        /// <summary>The gateway's transaction for an order: the order is paid and the amount goes to the balance (once).</summary>
        object UpdateTransaction(JObject b)
        {
            var order = FindOrder((string)b["OrderId"]);
            if (order == null) return Fail("Unknown order.");
            if (string.IsNullOrEmpty((string)b["TxnId"])) return Fail("No transaction id.");
            var account = FindAccount((string)order["UserEmail"]);
            lock (account)
            {
                if ((string)order["Status"] == "Pending")
                {
                    order["Status"] = "Success";
                    order["TransId"] = (string)b["TxnId"];
                    account.PlayerChip += (double)order["Amount"];
                }
                return new { Status = true, Udf1 = (string)order["REFERENCE"], TotalAmount = Account.Num((double)order["Amount"]), Param3 = (string)b["TxnId"] };
            }
        }

        /// <summary>GET /pay/&lt;orderId&gt;: the payment page. Paying reports "TransID|txn|order|hash" and then "success|order|txn|amount|date|message" to the app's bridge.</summary>
        (int, string, string) PayPage(string orderId)
        {
            var order = FindOrder(orderId);
            Record($"PAY {orderId}");
            if (order == null) return (404, "text/html", "<!DOCTYPE html>\n<html><body><h1>Unknown order</h1></body></html>\n");
            string txn = "TXN" + orderId, amount = Account.Num((double)order["Amount"]);
            string[] reports = { $"TransID|{txn}|{orderId}|{txn.GetHashCode():x8}", $"success|{orderId}|{txn}|{amount}|{DateTime.UtcNow:yyyy-MM-dd HH:mm:ss}|Payment successful" };
            string script = string.Join("", reports.Select(r => $"report({JsonConvert.ToString(r)});"));
            return (200, "text/html", "<!DOCTYPE html>\n<html><head><meta charset=\"utf-8\"><title>Payment</title>\n" +
                "<script>function report(s){ if (window.PayUMoney) PayUMoney.success(0, s); else location.href = 'payumoney:' + encodeURIComponent(s); }</script></head>\n" +
                $"<body><h1>Pay {WebUtility.HtmlEncode(amount)}</h1><p>Order {WebUtility.HtmlEncode(orderId)}</p><button onclick=\"{WebUtility.HtmlEncode(script)}\">Pay</button></body></html>\n");
        }

        /// <summary>Why the withdrawal can't be made, or null.</summary>
        object CheckWithdraw(Account a, JObject b)
        {
            double amount = Amount(b), min = (double?)cashier["MinWithdraw"] ?? 0;
            if (a.IsPlayMoney) return Fail("Play-money chips can't be withdrawn.");
            if (amount <= 0) return Fail("Withdrawal amount must be greater than 0.");
            if (amount < min) return Fail("The smallest withdrawal is " + Account.Num(min) + ".");
            if (amount > a.PlayerChip) return Fail("Your balance is too low for this withdrawal.");
            if ((string)b["Password"] != a.Password) return Fail("The password is wrong.");
            if (string.IsNullOrEmpty((string)b["AccountNumber"]) || !Banks(a).Any(k => (string)k["AccountNumber"] == (string)b["AccountNumber"])) return Fail("Select one of your saved banks.");
            return null;
        }

        object Conditions(Account a, double amount)
        {
            double deposits = Transactions(a).Where(t => (string)t["TYPE"] == "Deposit" && (string)t["Status"] == "Success").Sum(t => (double)t["Amount"]);
            double withdrawals = Transactions(a).Where(t => (string)t["TYPE"] == "Withdraw").Sum(t => (double)t["Amount"]) + amount;
            double tds = Math.Round(Math.Max(0, withdrawals - deposits) * ((double?)cashier["TDSPercent"] ?? 0) / 100, 2);
            return new { WithdrawAmount = Account.Num(amount), ActualWithdraw = Account.Num(amount - tds), WagerCharge = "0", AccumWagere = "0", ExpectedVIPPoint = "0",
                         AccumVIP = Account.Num(a.VIPChips), TDSAmount = Account.Num(tds), TotalWithdrawal = Account.Num(withdrawals), TotalDeposit = Account.Num(deposits) };
        }

        object Withdraw(Account a, JObject b)
        {
            double amount = Amount(b);
            a.PlayerChip -= amount;
            var t = AddTransaction(a, "Withdraw", amount, "Pending", NextId("WR"));
            t["TransId"] = NextId("WT");
            t["AccountNumber"] = (string)b["AccountNumber"];
            return Balance(a, "Your withdrawal request of " + Account.Num(amount) + " is pending.");
        }

        /// <summary>A pending withdrawal is cancelled and its amount goes back to the balance.</summary>
        object CancelPendingRequest(JObject b)
        {
            JObject t;
            lock (cashierTransactions) t = cashierTransactions.FirstOrDefault(x => (string)x["TYPE"] == "Withdraw" && (string)x["REFERENCE"] == (string)b["RequestId"]
                                                                              && (string)x["TransId"] == (string)b["TransactionId"]);
            var account = t == null ? null : FindAccount((string)t["UserEmail"]);
            if (account == null || !string.Equals(account.UserEmail, (string)b["NickName"], StringComparison.OrdinalIgnoreCase)) return Fail("No such withdrawal request.");
            lock (account)
            {
                if ((string)t["Status"] != "Pending") return Fail("The withdrawal request is no longer pending.");
                t["Status"] = "Cancelled";
                account.PlayerChip += (double)t["Amount"];
                AddTransaction(account, "Withdraw cancelled", (double)t["Amount"], "Success", (string)t["REFERENCE"]);
                return Balance(account, "Withdrawal request cancelled.");
            }
        }

        object SaveBank(Account a, JObject b)
        {
            string bankId = (string)b["BankID"], number = ((string)b["AccountNumber"] ?? "").Trim();
            var bank = (cashier["Banks"] as JArray)?.FirstOrDefault(k => (string)k["BankID"] == bankId);
            if (bank == null) return Fail("Select a bank.");
            if (string.IsNullOrWhiteSpace((string)b["AccountName"])) return Fail("Enter the account holder's name.");
            if (number.Length < 6 || !number.All(char.IsDigit)) return Fail("Enter a valid account number.");
            if (Banks(a).Any(k => (string)k["AccountNumber"] == number)) return Fail("This account is already saved.");
            string[] name = ((string)b["AccountName"]).Trim().Split(new[] { ' ' }, 2);
            lock (savedBanks) savedBanks.Add(new JObject
            {
                ["UserEmail"] = a.UserEmail, ["BankID"] = bankId, ["BankName"] = bank["MyBankName"], ["AccountName"] = b["AccountName"], ["AccountNumber"] = number,
                ["IFSCCode"] = b["IFSCCode"], ["FirstName"] = name[0], ["LastName"] = name.Length > 1 ? name[1] : "", ["DocumentID"] = NextId("D")
            });
            return new { Status = true, Message = "Bank account saved." };
        }

        /// <summary>The VIP points by the highest step of the structure they reach become credit.</summary>
        object Redeem(Account a)
        {
            var step = (cashier["RedeemStructure"] as JArray ?? new JArray()).Where(s => (double)s["Points"] <= a.VIPChips).OrderByDescending(s => (double)s["Points"]).FirstOrDefault();
            if (step == null) return Fail("Insufficient VIP points.");
            double credit = Math.Round(a.VIPChips / (double)step["PointsperRewardCredit"], 2);
            AddTransaction(a, "Redeem", credit, "Success");
            a.PlayerChip += credit;
            a.VIPChips = 0;
            return Balance(a, "Redeemed " + Account.Num(credit) + " credit.");
        }

        object SaveKyc(Account a, JObject b)
        {
            string pan = ((string)b["PANCardNumber"] ?? "").Trim().ToUpperInvariant(), adhar = ((string)b["AdharCardNumber"] ?? "").Trim();
            if (pan.Length != 10) return Fail("The PAN number has 10 characters.");
            if (adhar.Length != 12 || !adhar.All(char.IsDigit)) return Fail("The Aadhaar number has 12 digits.");
            if (string.IsNullOrEmpty((string)b["Doc1Image"]) || string.IsNullOrEmpty((string)b["Doc2Image"])) return Fail("Add both documents.");
            lock (kycDocuments) kycDocuments.Add(new JObject
            {
                ["UserEmail"] = a.UserEmail, ["KYCStatus"] = "P", ["PANCardNumber"] = pan, ["AdharCardNumber"] = adhar, ["FirstName"] = b["FirstName"], ["LastName"] = b["LastName"]
            });
            return new { Status = true, KYCStatus = "P", Message = "Your documents were uploaded." };
        }

        object ChangeEmail(Account a, JObject b)
        {
            string email = ((string)b["NewEmailId"] ?? "").Trim();
            if (!email.Contains("@") || email.StartsWith("@") || email.EndsWith("@")) return Fail("Enter a valid e-mail address.");
            if (Accounts.Any(x => x != a && string.Equals(x.EmailId, email, StringComparison.OrdinalIgnoreCase))) return Fail("This e-mail address is already registered.");
            a.EmailId = email;
            a.IsEmailVerified = false;
            return new { Status = true, Message = "E-mail address changed." };
        }
    }
}
