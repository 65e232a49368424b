using CalvaLio.Host;
using I2.Loc;
using UnityEngine;
using Xunit;

namespace CalvaLio.Tests
{
    public class PluginTests : EngineTest
    {
        [Fact]
        public void ProfanityListsSortHeavyForgivenAndHiddenWords()
        {
            Assert.True(ProfanityCheck.CheckForProfanityHeavy("what the SHIT"));
            Assert.False(ProfanityCheck.CheckForProfanityHeavy("hello wolves"));
            Assert.True(ProfanityCheck.CheckForProfanityForgiven("50% off"));
            Assert.False(ProfanityCheck.CheckForProfanityForgiven("hello wolves"));
            Assert.True(ProfanityCheck.CheckForProfanityHidden("what is your email"));
            Assert.False(ProfanityCheck.CheckForProfanityHidden("hello wolves"));
            Assert.Equal("a b c", ProfanityCheck.ReplaceWhitespace("a   b\nc"));
        }

        [Fact]
        public void BadWordFilterUsesTheCurrentLanguagesListAndEnglishForUnmappedOnes()
        {
            Assert.True(ProfanityCheck.CheckForProfanityHidden("oh crap"));
            Assert.False(ProfanityCheck.CheckForProfanityHidden("oh merde"));

            LocalizationManager.CurrentLanguage = "French";
            Assert.True(ProfanityCheck.CheckForProfanityHidden("oh merde"));
            Assert.True(ProfanityCheck.CheckForProfanityHidden("oh crap"));

            LocalizationManager.CurrentLanguage = "Klingon";
            Assert.False(ProfanityCheck.CheckForProfanityHidden("oh merde"));
            Assert.True(ProfanityCheck.CheckForProfanityHidden("wtf"));
        }

        [Fact]
        public void LoyaltyLabelShowsThePointsInItsTerm()
        {
            LoyaltyPointLabel label = Scenes.Create<LoyaltyPointLabel>("Loyalty");

            label.SetVIPPoints(120);

            Assert.Equal("Loyalty points: 120", label.GetComponent<UILabel>().text);
        }

        [Fact]
        public void InfoCardRaisesClicksAndColoursItsRarity()
        {
            var colours = ScriptableObject.CreateInstance<WolfRarityColorsSO>();
            colours.RareColor = Color.blue;
            var rarity = Scenes.Create<DynamicLocalizedUILabel>("Rarity");
            var button = Scenes.Create<UIButton>("CardButton");
            var card = new GameObject("Card");
            card.SetActive(false);
            InfoCard infoCard = card.AddComponent<InfoCard>().Set("rarityLabel", rarity).Set("button", button).Set("wolfRarityColorSO", colours);
            card.SetActive(true);
            int clicks = 0;
            infoCard.OnClicked += () => clicks++;

            button.SendMessage("OnClick");
            infoCard.ChangeRarityLabel(Rarity.Rare);

            Assert.Equal(1, clicks);
            Assert.Equal(Color.blue, rarity.UiLabel.color);
            Assert.Equal("Rare", rarity.UiLabel.text);
        }
    }
}
