/*
 * Checks the static nickname rule: underscores and twelve characters pass, while thirteen
 * characters or a space fail.
 */
using BriteNo.ViewModels.Profile;
using Xunit;

namespace BriteNo.Tests
{
    public class ProfileTests
    {
        [Theory]
        [InlineData("Ace_King", true)]
        [InlineData("TwelveChars1", true)]
        [InlineData("ThirteenChars", false)]
        [InlineData("has space", false)]
        public void NickNameIsSixToTwelveLettersDigitsOrUnderscore(string nickName, bool valid)
        {
            Assert.Equal(valid, ProfilePageViewModel.IsValidNickName(nickName));
        }
    }
}
