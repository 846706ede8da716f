/*
 * Tests the cashier of a real-money account from end to end. Each test builds a fresh harness
 * logged in as player1, opens the cashier modal and drives the phone with text commands ("tap",
 * "type", "show"). It then checks what the phone printed, the API calls the server recorded, and
 * the account the server holds. ShowUntil follows any command whose result depends on a network
 * reply, because replies arrive after Run returns. Deposits leave the app for a gateway page
 * fetched over HTTP, whose report calls PayOnGatewayPage replays into the app's web view on the UI
 * loop. Each test disposes its harness, which stops the server and deletes the data folder.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Text.RegularExpressions;
using BriteNo.NativeControls;
using Newtonsoft.Json.Linq;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xunit;

namespace BriteNo.Tests
{
    /// <summary>The cashier of a real-money player, opened from the home tab: history, deposit through the gateway page, withdraw and its cancel, redeem, KYC, banks.</summary>
    public class CashierTests
    {
        /// <summary>
        /// Logs in player1, a real-money account, so LoggedIn also closes its notification banners,
        /// then taps btnCashier. The text after the first "now: " in Run's printout must start with
        /// the cashier modal. The wait for TransactionList keeps tests from reading the screen
        /// before the history has loaded.
        /// </summary>
        static AppHarness OpenCashier()
        {
            var app = AppHarness.LoggedIn("player1", "pass123");
            Assert.StartsWith("modal CashierHomePage", app.Run("tap btnCashier").Split("now: ")[1]);
            Assert.Contains("TransactionList", app.ShowUntil("TransactionList"));
            return app;
        }

        /// <summary>
        /// Waits up to 10 s for a server log line starting with start. A start such as "API Name {"
        /// plus the first JSON fields also pins those fields and their order in the request body.
        /// </summary>
        static bool Got(AppHarness app, string start) => app.Server.WaitForReceived(l => l.StartsWith(start), TimeSpan.FromSeconds(10));

        /// <summary>The payment page's button, as its script reports each line to the app's bridge (the "payumoney:" navigation).</summary>
        static void PayOnGatewayPage(AppHarness app, string url)
        {
            // The page is fetched as the phone's web view would fetch it. It is HTML-decoded first
            // so that quotes written as entities still match the report pattern below.
            string html = WebUtility.HtmlDecode(new HttpClient().GetStringAsync(url).Result);
            // One match for each report("...") call, in page order; group 1 holds its argument.
            foreach (Match report in Regex.Matches(html, "report\\(\"([^\"]*)\"\\)"))
            {
                // The popup stack and the web view must be touched on the UI thread. Invoke posts
                // the work and blocks until it has run, rethrowing anything it throws.
                app.Phone.Loop.Invoke(() =>
                {
                    // The topmost popup is the deposit page, whose Grid holds the HybridWebView.
                    // Faking a navigation to "payumoney:" plus the escaped text is how the app's
                    // bridge hears each report.
                    var web = ((Grid)PopupNavigation.Instance.PopupStack.Last().Content).Children.OfType<HybridWebView>().First();
                    ((IWebViewController)web).SendNavigating(new WebNavigatingEventArgs(WebNavigationEvent.NewPage, null, "payumoney:" + Uri.EscapeDataString(report.Groups[1].Value)));
                });
                // Only the report starting where the first report("TransID starts carries the
                // payment's result and must lead to UpdateTransaction. Every other report must
                // lead to GetRefrenceId.
                Assert.True(Got(app, report.Index == html.IndexOf("report(\"TransID") ? "API UpdateTransaction" : "API GetRefrenceId"));
            }
        }

        [Fact]
        public void TheDashboardShowsTheBalanceAndTheHistory()
        {
            using var app = OpenCashier();
            string screen = app.Run("show");
            Assert.Contains("lblBalance \"₹25,000.00\"", screen);
            // Row lines are matched by position: row 0's fourth line is the amount, its fifth the
            // type and its sixth the reference, and row 1's reference comes five lines after its
            // header.
            Assert.Matches("row 0:\\n.*\\n.*\\n.*\"₹5,000.00\"\\n.*\"Withdraw\"\\n.*\"WR1002\"\\n.*row 1:(.*\\n){5}.*\"ORD1001\"", screen);
            Assert.DoesNotContain("ORD1003", screen);
            // The history request must carry the account's UserId 101 as its first field.
            Assert.True(Got(app, "API ShowTransactionHistory {\"UserId\":101"));
        }

        [Fact]
        public void ADepositPaidOnTheGatewayPageRaisesTheBalance()
        {
            using var app = OpenCashier();
            app.Run("tap DepositBox");
            app.Run("tap Amount5000");
            app.Run("type txtPromoCode WELCOME");
            app.Run("tap btnDeposit");
            string gateway = app.ShowUntil("WebView DepositMoney");
            Assert.StartsWith("popup DepositWebView", gateway);
            string url = Regex.Match(gateway, "WebView DepositMoney (\\S+)").Groups[1].Value;
            // The amount travels as the string "5000", with the promo code typed before tapping.
            Assert.True(Got(app, "API GetDepositAmount {\"UserId\":101,\"SkinId\":1,\"NickName\":\"player1\",\"IPAddress\":\"127.0.0.1\",\"Amount\":\"5000\",\"PromoCode\":\"WELCOME\""));
            PayOnGatewayPage(app, url);
            // The new figure is waited for: 25,000 + 5,000 = 30,000 shows only once the server has
            // credited the deposit.
            string screen = app.ShowUntil("₹30,000.00");
            Assert.StartsWith("modal CashierHomePage", screen);
            Assert.Contains("lblBalance \"₹30,000.00\"", screen);
            Assert.Matches("row 0:\\n.*\\n.*\\n.*\"₹5,000.00\"\\n.*\"Deposit\"\\n.*\"ORD\\d+\"", screen);
            Assert.Equal(30000, app.Server.FindAccount("player1").PlayerChip);
        }

        [Fact]
        public void ABelowMinimumDepositIsRefusedAndClosingTheGatewayAsksFirst()
        {
            using var app = OpenCashier();
            app.Run("tap DepositBox");
            app.Run("type txtDepositAmount 50");
            app.Run("tap btnDeposit");
            // 50 is under the minimum of 100, so no gateway opens and the message shows in the
            // cashier.
            Assert.Contains("lblWithdrawMsg \"The smallest deposit is 100.\"", app.ShowUntil("lblWithdrawMsg"));
            app.Run("tap Amount10000");
            app.Run("tap btnDeposit");
            app.ShowUntil("WebView DepositMoney");
            app.Run("tap BtnCloseDeposit");
            // Closing the gateway first asks for confirmation.
            Assert.Contains("lblAlertMsg \"Are you sure you want to close the payment page?\"", app.ShowUntil("popup AlertPopup"));
            app.Run("tap BtnAlertNo");
            // BtnAlertNo keeps the payment page open.
            Assert.StartsWith("popup DepositWebView", app.ShowUntil("popup DepositWebView"));
            app.Run("tap BtnCloseDeposit");
            app.ShowUntil("popup AlertPopup");
            app.Run("tap BtnAlertYes");
            Assert.StartsWith("modal CashierHomePage", app.ShowUntil("modal CashierHomePage"));
            // Leaving the gateway unpaid leaves the server's balance untouched.
            Assert.Equal(25000, app.Server.FindAccount("player1").PlayerChip);
        }

        /// <summary>
        /// Picks the saved HDFC account, types amount and password and submits. The wait for the
        /// confirm popup is cut to 3 s because a refused request never shows it, and the screen
        /// returned is then still the cashier, which the refusal theory checks.
        /// </summary>
        static string Withdraw(AppHarness app, string amount, string password)
        {
            app.Run("tap WithdrawBox");
            app.ShowUntil("btnPendingRequest");
            app.Run("tap lblSelectSavedBank");
            app.ShowUntil("HDFC Bank");
            app.Run("tap HDFC Bank");
            app.Run("type txtWithdrawAmount " + amount);
            app.Run("type txtWithdrawPassword " + password);
            app.Run("tap btnWithdraw");
            return app.ShowUntil("popup WithdrawConfirmPopup", 3000);
        }

        [Fact]
        public void AWithdrawalConfirmedIsPendingAndCancellingItGivesTheMoneyBack()
        {
            using var app = OpenCashier();
            // The confirm popup states the eligible amount before anything is sent.
            Assert.Contains("lblActualWithdrawAmount \"Eligible Withdraw Amount: 1000\"", Withdraw(app, "1000", "pass123"));
            app.Run("tap BtnYes");
            string screen = app.ShowUntil("is pending");
            Assert.Contains("lblWithdrawMsg \"Your withdrawal request of 1000 is pending.\"", screen);
            // The amount is held at once: 25,000 − 1,000 = 24,000 available.
            Assert.Contains("lblAvailableCredit \"₹24,000.00\"", screen);
            Assert.True(Got(app, "API SavePlayerBankRequestRules"));
            app.Run("tap btnPendingRequest");
            Assert.Matches("row 0:\\n.*\\n.*\"1000\"\\n.*\"Pending\"\\n.*Icon_CancelPendingReq", app.ShowUntil("Icon_CancelPendingReq"));
            app.Run("tap Icon_CancelPendingReq.png");
            app.ShowUntil("BtnYes");
            app.Run("tap BtnYes");
            Assert.True(Got(app, "API CancelPendingRequest"));
            // Cancelling gives the 1,000 back: 24,000 + 1,000 = 25,000 on the server.
            Assert.True(SpinWait.SpinUntil(() => app.Server.FindAccount("player1").PlayerChip == 25000, TimeSpan.FromSeconds(10)));
            app.Run("tap DashboardBox");
            Assert.Contains("\"Withdraw cancelled\"", app.ShowUntil("Withdraw cancelled"));

            // A request that is no longer pending when the cancel is confirmed: the server's reply says it failed.
            Withdraw(app, "1000", "pass123");
            app.Run("tap BtnYes");
            app.ShowUntil("is pending");
            app.Run("tap btnPendingRequest");
            app.ShowUntil("Icon_CancelPendingReq");
            app.Run("tap Icon_CancelPendingReq.png");
            app.ShowUntil("BtnYes");
            // Before the player confirms, the same request is cancelled directly through the
            // server's API handlers, using the ids of the first pending transaction. The app's own
            // cancel then hits a request that is no longer pending.
            var pending = JObject.FromObject(app.Server.ApiMethods["GetSavedBanksList"](new JObject { ["NickName"] = "player1" }))["PendingTransactions"][0];
            app.Server.ApiMethods["CancelPendingRequest"](new JObject { ["RequestId"] = pending["RequestId"], ["TransactionId"] = pending["TransId"], ["NickName"] = "player1" });
            string shown = app.Run("tap BtnYes");
            // The toast may already be in the tap's own printout, or may show only after the
            // reply, so both are searched.
            Assert.Contains("(toast \"Something went wrong. Please try again.\")", shown.Contains("(toast") ? shown : app.ShowUntil("(toast"));
            // After the failure, the cancel popup stays open.
            Assert.StartsWith("popup CancelWithdrawRequest", app.Run("show"));
        }

        [Theory]
        [InlineData("30000", "pass123", "Your balance is too low for this withdrawal.")]
        [InlineData("50", "pass123", "The smallest withdrawal is 100.")]
        [InlineData("1000", "wrong", "The password is wrong.")]
        [InlineData("0", "pass123", "Withdrawal amount must be greater than 0.")]
        public void AWithdrawalBreakingARuleIsRefusedWithItsMessage(string amount, string password, string message)
        {
            using var app = OpenCashier();
            // A refused request shows no confirm popup, so the cashier modal is still on top.
            Assert.StartsWith("modal CashierHomePage", Withdraw(app, amount, password));
            Assert.Contains("lblWithdrawMsg \"" + message + "\"", app.ShowUntil("lblWithdrawMsg"));
            // No refusal moves any money: the balance stays 25,000.
            Assert.Equal(25000, app.Server.FindAccount("player1").PlayerChip);
        }
    

        [Fact]
        public void VipPointsAreRedeemedAsCredit()
        {
            using var app = OpenCashier();
            app.Run("tap RedeemBox");
            Assert.Matches("row 0:\\n.*\"100\"\\n.*\"₹10.00\"\\n.*\"10\"", app.ShowUntil("RedeemPointsList"));
            app.Run("tap btnRedeemVipPoints");
            Assert.Contains("lblWithdrawMsg \"Redeemed 12 credit.\"", app.ShowUntil("Redeemed"));
            Assert.True(Got(app, "API RedeemVIPPoints"));
            Assert.Equal(0, app.Server.FindAccount("player1").VIPChips);
            app.Run("tap DashboardBox");
            // The 12 credit redeemed shows on the dashboard: 25,000 + 12 = 25,012.
            Assert.Contains("lblBalance \"₹25,012.00\"", app.ShowUntil("25,012"));
        }

        [Fact]
        public void ABankAddedIsOfferedForWithdrawals()
        {
            using var app = OpenCashier();
            app.Run("tap AddBankBox");
            app.Run("tap lblSelectBank");
            app.ShowUntil("Axis Bank");
            app.Run("tap Axis Bank");
            app.Run("type txtAccountName Player One");
            app.Run("type txtAccountNumber 9876543210");
            app.Run("type txtIFSCCode UTIB0000001");
            app.Run("tap btnSaveBank");
            Assert.Contains("lblWithdrawMsg \"Bank account saved.\"", app.ShowUntil("Bank account saved."));
            // Saving the bank sends GetBankDetailsSave with UserId 101 first.
            Assert.True(Got(app, "API GetBankDetailsSave {\"UserId\":101"));
            app.Run("tap WithdrawBox");
            app.ShowUntil("btnPendingRequest");
            app.Run("tap lblSelectSavedBank");
            app.ShowUntil("Axis Bank");
            app.Run("tap Axis Bank");
            // The new account is offered in the withdraw tab's saved-bank list, and picking it
            // fills lblWithdrawAccount.
            Assert.Contains("lblWithdrawAccount \"9876543210\"", app.ShowUntil("9876543210"));
        }

        [Fact]
        public void TheKycTabShowsTheStatusAndOpensTheUploadWhichShowsARefusal()
        {
            using var app = OpenCashier();
            app.Run("tap KYCDocumentBox");
            // Waiting on the note's opening quote and "U" holds out for the not-yet-uploaded text
            // rather than any earlier value of the label.
            Assert.Contains("lblKYCNote \"Upload your PAN and Aadhaar cards to withdraw.\"", app.ShowUntil("lblKYCNote \"U"));
            Assert.True(Got(app, "API GetKYCStatus"));
            app.Run("tap btnUploadKYC");
            Assert.StartsWith("popup UploadKYCDocument", app.ShowUntil("popup UploadKYCDocument"));

            // A refused upload: the server's message shows on the popup.
            app.Run("type lblPanNo ABC");
            app.Run("tap SubmitButton");
            string screen = app.ShowUntil("lblWithdrawMsg");
            Assert.StartsWith("popup UploadKYCDocument", screen);
            Assert.Contains("lblWithdrawMsg \"The PAN number has 10 characters.\"", screen);
        }

        [Fact]
        public void KycDocumentsPickedOnThePhoneAreUploadedAndUnderReview()
        {
            using var app = OpenCashier();
            string picture = System.IO.Path.Combine(app.DataDirectory, "card.png");
            // A small file in the harness's data folder, which Dispose deletes, stands for the
            // picked image.
            System.IO.File.WriteAllBytes(picture, new byte[] { 137, 80, 78, 71 });
            app.Run("tap KYCDocumentBox");
            app.ShowUntil("lblKYCNote \"U");
            app.Run("tap btnUploadKYC");
            app.ShowUntil("popup UploadKYCDocument");
            // Tapping a document slot opens a prompt for a file path. The prompt may appear in the
            // tap's printout or in the next show, so both are joined.
            Assert.Contains("Message \"Path of the image file\"", app.Run("tap KYCDocument1") + app.Run("show"));
            app.Run("type Prompt " + picture);
            app.Run("tap KYCDocument2");
            app.Run("type Prompt " + picture);
            // A picked document's slot shows the check image.
            Assert.Contains("KYCDocument2 Check.png", app.Run("show"));
            app.Run("type txt_FirstName Player");
            app.Run("type txt_LastName One");
            app.Run("type lblPanNo ABCDE1234F");
            app.Run("type lblAdharNo 123456789012");
            app.Run("tap SubmitButton");
            Assert.True(Got(app, "API SaveKycDocument"));
            Assert.Contains("lblKYCNote \"Your documents are under review.\"", app.ShowUntil("under review"));
            // After the upload, the KYC status reads "P".
            Assert.Contains("lblKYCStatus \"P\"", app.Run("show"));
        }

        [Fact]
        public void TheEmailAddressIsChangedAndBindEmailThenOffersTheCodeFields()
        {
            using var app = OpenCashier();
            app.Run("tap lblChangeEmail");
            Assert.Contains("lblOldEmail \"player1@example.com\"", app.ShowUntil("lblOldEmail"));
            app.Run("type txtNewEmail p1@example.org");
            app.Run("tap btnChangeEmail");
            Assert.True(Got(app, "API ChangeEmailAddress"));
            // The server's account must hold the new address, not only the screen.
            Assert.True(SpinWait.SpinUntil(() => app.Server.FindAccount("player1").EmailId == "p1@example.org", TimeSpan.FromSeconds(10)));
            Assert.Contains("E-mail address changed.", app.ShowUntil("E-mail address changed."));

            // The new address is not verified yet: Bind E-mail asks for its code.
            app.Run("back");
            app.Run("tap TabProfile");
            app.Run("tap ProfileSettings.png");
            app.ShowUntil("Bind E-mail");
            app.Run("tap Bind E-mail");
            string screen = app.ShowUntil("popup BindMailBox");
            // An unverified address makes Bind E-mail offer the code field and not the verified
            // text.
            Assert.Contains("EmailOTP", screen);
            Assert.DoesNotContain("Email Verified!!", screen);
        }
    }
}
