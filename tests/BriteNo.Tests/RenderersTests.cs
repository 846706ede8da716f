using Xunit;

namespace BriteNo.Tests
{
    public class RenderersTests
    {
        [Fact]
        public void TheEmailCodeFieldTakesOnlyTheDigitsTyped()
        {
            using var app = AppHarness.LoggedIn("funplayer", "fun123");
            app.Run("tap TabProfile");
            app.Run("tap ProfileSettings.png");
            app.ShowUntil("Bind E-mail");
            app.Run("tap Bind E-mail");
            app.Run("type EmailOTP 12ab34");
            Assert.Contains("NativeEntry EmailOTP \"1234\" placeholder \"Verification Code\" [input ClassNumber,", app.ShowUntil("EmailOTP"));
        }
    }
}
