/*
 * Drives the logged-in app through its harness with text commands, then checks either the screen
 * dump or the Android renderer behind each matching Xamarin.Forms element. The renderer checks
 * walk the page tree with Tree. They run inside the phone's loop through Invoke, where the element
 * tree and the renderers are read.
 */
using System.Collections.Generic;
using System.Linq;
using BriteNo.NativeControls;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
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
            // The typed text mixes letters and digits; the assertion below expects only "1234" and
            // a number input class.
            app.Run("type EmailOTP 12ab34");
            Assert.Contains("NativeEntry EmailOTP \"1234\" placeholder \"Verification Code\" [input ClassNumber,", app.ShowUntil("EmailOTP"));
        }

        [Fact]
        public void TheBuyInSliderIsRestyledByItsEffect()
        {
            using var app = GameTableTests.AtTable("player1", "pass123");
            app.Run("tap btnSit3");
            Assert.Contains("RangeSlider BlindsRangeSlider [active #FFFC0013, default #00FFFFFF, thumb slider_slider/slider_slider]", app.ShowUntil("CreditForm"));
        }

        /// <summary>
        /// Yields the element and then, depth first, each descendant; a ListView is entered through
        /// the cells built from its templates rather than its logical children, so controls inside
        /// list rows are reached.
        /// </summary>
        static IEnumerable<Element> Tree(Element e) =>
            new[] { e }.Concat((e is ListView list ? ((ITemplatedItemsView<Cell>)list).TemplatedItems.Cast<Element>() : ((IElementController)e).LogicalChildren).SelectMany(Tree));

        [Fact]
        public void TheTournamentPlayersAvatarsAreDrawnByTheirRenderer()
        {
            using var app = AppHarness.LoggedIn("player1", "pass123");
            app.Run("tap TabTourney");
            app.ShowUntil("Daily Freeroll");
            app.Run("tap Daily Freeroll");
            app.ShowUntil("BtnRegister");
            // An avatar with no renderer gives a null name, which fails the equality check below.
            var avatars = app.Phone.Loop.Invoke(() => Tree(Screen.Top).OfType<NativeProfileImage>().Select(a => Screen.RendererOf(a)?.GetType().Name).ToList());
            // Without this check, Assert.All would pass on an empty list.
            Assert.NotEmpty(avatars);
            Assert.All(avatars, renderer => Assert.Equal("NativeProfileImageRenderer", renderer));
        }

        [Fact]
        public void TheCashLobbysNativeLabelIsDrawnInMonospaceByTheFontNamingRenderer()
        {
            using var app = AppHarness.LoggedIn("player1", "pass123");
            app.Run("tap btncashgames");
            app.ShowUntil("Istanbul");
            // Labels with no renderer are dropped by the Where; a renderer that is not a
            // LabelRenderer would make the cast throw.
            var labels = app.Phone.Loop.Invoke(() => Tree(Screen.Top).OfType<NativeLabel>().Select(l => (LabelRenderer)Screen.RendererOf(l)).Where(r => r != null)
                .Select(r => r.GetType().Name + " " + r.Control.Typeface).ToList());
            Assert.NotEmpty(labels);
            Assert.All(labels, label => Assert.Equal("NativeLabelStyleRenderer monospace", label));
        }
    }
}
