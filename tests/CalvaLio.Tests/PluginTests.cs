/*
 * Checks which word list the bad-word filter uses under LocalizationManager.CurrentLanguage, and
 * the loyalty label's text after a points message.
 */
using CalvaLio.Host;
using I2.Loc;
using Xunit;

namespace CalvaLio.Tests
{
    // The heavy, forgiven and hidden lists are tested through the chat (RoomTests); the InfoCard through the info popup (GameInfoTests).
    public class PluginTests : EngineTest
    {
        [Fact]
        public void BadWordFilterUsesTheCurrentLanguagesListAndEnglishForUnmappedOnes()
        {
            // In the default language the English word matches and the French one does not.
            Assert.True(ProfanityCheck.CheckForProfanityHidden("oh crap"));
            Assert.False(ProfanityCheck.CheckForProfanityHidden("oh merde"));

            LocalizationManager.CurrentLanguage = "French";
            // Under French both words match, so the English list still applies alongside the
            // French one.
            Assert.True(ProfanityCheck.CheckForProfanityHidden("oh merde"));
            Assert.True(ProfanityCheck.CheckForProfanityHidden("oh crap"));

            // A language with no list of its own falls back to English only.
            LocalizationManager.CurrentLanguage = "Klingon";
            Assert.False(ProfanityCheck.CheckForProfanityHidden("oh merde"));
            Assert.True(ProfanityCheck.CheckForProfanityHidden("wtf"));
        }

        [Fact]
        public void LoyaltyLabelShowsThePointsInItsTerm()
        {
            LoadMainScene();

            // The send command calls SetVIPPoints with 120 on the LoyaltyPoints object.
            Commands.Run("send LoyaltyPoints SetVIPPoints 120");

            Assert.Equal("Loyalty points: 120", Text("LoyaltyPoints"));
        }
    }
}
