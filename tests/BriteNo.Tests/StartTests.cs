/*
 * Tests the first start. Without a saved language the app opens LanguagePopup over the login page.
 * Confirming a choice saves it, so the next Launch goes straight to the login page. No server is
 * started, since no test gets past the login page.
 */
using Xunit;

namespace BriteNo.Tests
{
    public class StartTests
    {
        [Fact]
        public void FirstStartAsksForTheLanguageThenShowsTheLoginPage()
        {
            using var app = new AppHarness(withServer: false);
            app.Launch();
            string screen = app.Run("show");
            Assert.Contains("popup LanguagePopup", screen);
            Assert.Contains("lblEngLang", screen);

            // A language is chosen by tapping its label, and only lblConfirm saves it.
            app.Run("tap English");
            app.Run("tap lblConfirm");
            screen = app.Run("show");
            Assert.DoesNotContain("LanguagePopup", screen);
            Assert.Contains("LoginPage", screen);
            Assert.Contains("txt_UserName", screen);
            Assert.Contains("txt_Password", screen);
            Assert.Contains("Btn_Login", screen);

            // A second start goes straight to the login page.
            app.Launch();
            screen = app.Run("show");
            Assert.DoesNotContain("LanguagePopup", screen);
            Assert.Contains("LoginPage", screen);
        }

        [Fact]
        public void ChoosingHindiShowsTheLoginPageInHindi()
        {
            using var app = new AppHarness(withServer: false);
            app.Launch();
            app.Run("tap lblHinLang");
            app.Run("tap lblConfirm");
            string screen = app.Run("show");
            Assert.Contains("LoginPage", screen);
            // Once Hindi is chosen, no label on the login page reads the English "Login".
            Assert.DoesNotContain("\"Login\"", screen);
        }

        [Fact]
        public void ClosingTheLanguageChoiceWithoutSavingAsksAgainAtTheNextStart()
        {
            using var app = new AppHarness(withServer: false);
            app.Launch();
            // Closing the popup without confirming still shows the login page but saves no
            // language, so the next launch asks again.
            app.Run("tap ImgClosePopup");
            Assert.Contains("LoginPage", app.Run("show"));
            app.Launch();
            Assert.Contains("popup LanguagePopup", app.Run("show"));
        }
    }
}
