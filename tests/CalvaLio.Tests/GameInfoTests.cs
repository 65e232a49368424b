/*
 * Drives the game-info popup through the test host. Each test opens the popup with OpenPopup,
 * clicks controls by object name with Commands.Run and lets engine time pass. It then reads the
 * scene back through GameObject.Find and the InfoCard children of a grid. Cards and CardTexts turn
 * a grid into parallel arrays, so each index in an expected array is one card in grid order.
 * Separate tests cover the wolf tab, the jump from a wolf to the shop's chest tab, the ability
 * tab's texts, and playing an ability on a clone.
 */
using System.Linq;
using BitBenderGames;
using CalvaLio.Host;
using UnityEngine;
using Xunit;

namespace CalvaLio.Tests
{
    public class GameInfoTests : EngineTest
    {
        /// <summary>
        /// Returns the InfoCard components under the named grid in the order
        /// GetComponentsInChildren yields them, which the assertions treat as display order.
        /// </summary>
        private static InfoCard[] Cards(string grid) => GameObject.Find(grid).GetComponentsInChildren<InfoCard>();

        /// <summary>
        /// For each card, finds the child named part. An inactive child gives "off". An active
        /// child gives its label text, or "on" when it has no UILabel or the text is null. For
        /// example, an active Grey overlay without a label reads "on".
        /// </summary>
        private static string[] CardTexts(string grid, string part) => Cards(grid).Select(c => c.transform.Find(part)).Select(t => t.gameObject.activeSelf ? t.GetComponent<UILabel>()?.text ?? "on" : "off").ToArray();

        /// <summary>The game with an Omega Freki beside the starting Alpha Midnight, the popup open on its first tab.</summary>
        private static void OpenPopup()
        {
            // The wolf is added before the scene loads, so the popup opens listing it; it is the
            // Freki card the tests expect at index 3.
            CharacterManager.Instance.AddCharacter(25, Personality.Omega);
            LoadMainScene();
            Commands.Run("click Open Game Info");
            // Half a second lets the popup finish opening before any grid is read.
            Engine.Run(0.5f);
        }

        [Fact]
        public void WolfTabShowsACardPerNonQuestWolfAndThePickedWolfsDetailsAndModel()
        {
            OpenPopup();
            // While the popup is open the touch camera is disabled; closing it enables the camera
            // again.
            Assert.False(Object.FindObjectOfType<MobileTouchCamera>().enabled);
            Assert.Equal(new[] { "wolf_midnight", "wolf_antler", "wolf_chronos", "wolf_freki", "wolf_winged" }, Cards("Wolf Grid").Select(c => c.name));
            Assert.Equal(new[] { "Midnight", "Antler Wolf", "Chronos", "Freki", "Winged Wolf" }, CardTexts("Wolf Grid", "Name"));
            // Only Midnight and Freki, the two wolves the player has, show without the grey
            // overlay.
            Assert.Equal(new[] { "off", "on", "on", "off", "on" }, CardTexts("Wolf Grid", "Grey"));
            Assert.Equal("Hero", CardTexts("Wolf Grid", "Rarity")[3]);
            // Freki's rarity label reads Hero in red.
            Assert.Equal(Color.red, Cards("Wolf Grid")[3].transform.Find("Rarity").GetComponent<UILabel>().color);

            Commands.Run("click wolf_freki");

            // Clicking a card moves the Selected marker to that card alone and fills the detail
            // panel with its name, rarity sprite and two ability sprites.
            Assert.Equal(new[] { "off", "off", "off", "on", "off" }, CardTexts("Wolf Grid", "Selected"));
            Assert.Equal("Freki", Text("Wolf Name"));
            Assert.Equal("rarity_hero", GameObject.Find("Wolf Rarity").GetComponent<UISprite>().spriteName);
            Assert.Equal(new[] { "ability_claw", "ability_fireray" }, new[] { 0, 1 }.Select(i => GameObject.Find("Wolf Ability " + i).GetComponent<UISprite>().spriteName));
            // The model is checked after one more frame. Single then requires Wolf Model to hold
            // exactly one child, named Freki.
            Engine.Frame();
            Assert.Equal("Freki", GameObject.Find("Wolf Model").transform.Cast<Transform>().Single().name);

            // Closing both enables the camera and hides the tab container.
            Commands.Run("click GameInfoClose");
            Assert.True(Object.FindObjectOfType<MobileTouchCamera>().enabled);
            Assert.False(Shown("Game Info Tabs"));
        }

        [Fact]
        public void FindInChestClosesThePopupAndOpensTheShopsChestTabAtTheWolfsRarity()
        {
            OpenPopup();
            Commands.Run("click wolf_chronos");
            // FindInChest leaves the popup for the shop view, with the HERO chest section shown
            // and the wolf offers hidden.
            Commands.Run("click FindInChest");

            Assert.False(Shown("Game Info Tabs"));
            Assert.Equal(ViewNames.Shop, MainSceneUIManager.Instance.CurrentView.viewName);
            Assert.True(Shown("HERO") && !Shown("Wolf Offers"));
            // The chest strip's local x of -1200 is the scroll position the test expects for the
            // Hero rarity.
            Assert.Equal(-1200f, GameObject.Find("Chest Offers").transform.localPosition.x);
        }

        [Fact]
        public void AbilityTabCountsTheWolvesCardsAndDescribesAttackHealAndShieldLevels()
        {
            OpenPopup();
            // The tab switch hides the wolf details and lists one card per AbilityDatabase value,
            // in its enumeration order.
            Commands.Run("click AbilityTabButton");
            Engine.Run(0.5f);
            Assert.False(Shown("Wolf Info"));
            Assert.Equal(AbilityResource.AbilityDatabase.Values.Select(a => a.spriteName), Cards("Ability Grid").Select(c => c.name));
            string[] counts = CardTexts("Ability Grid", "Count");
            string[] grey = CardTexts("Ability Grid", "Grey");
            // counts and grey are indexed by the Abilities value cast to int, which relies on the
            // card order matching the enum order. Claw Attack shows an empty count; Fire Breath
            // shows 0 and is greyed.
            Assert.Equal(new[] { "", "1", "0", "1" }, new[] { Abilities.ClawAttack, Abilities.FrostBreath, Abilities.FireBreath, Abilities.Heal }.Select(a => counts[(int)a]));
            Assert.Equal(new[] { "off", "off", "on", "off" }, new[] { Abilities.ClawAttack, Abilities.FrostBreath, Abilities.FireBreath, Abilities.Heal }.Select(a => grey[(int)a]));
            Assert.Equal("off", CardTexts("Ability Grid", "Rarity")[0]);
            // With nothing clicked yet, the detail panel shows the first ability.
            Assert.Equal("Claw Attack", Text("Ability Name"));

            // Describe joins range, personality and the first and third level labels with "|", so
            // an empty label leaves an empty field.
            string Describe() => string.Join("|", new[] { "Ability Range", "Ability Personality", "Level Description 0", "Level Description 2" }.Select(Text));
            Commands.Run("click ability_fireray");
            Assert.Equal("Damage: 12-18|Personality: Any|Level 1 of 3: strikes one enemy|Level 3 of 3: strikes one enemy", Describe());
            Commands.Run("click ability_heal");
            Assert.Equal("Healing: 10-20|Personality: Omega|Level 1 of 3: heals 1 wolves|Level 3 of 3: heals 3 wolves", Describe());
            Commands.Run("click ability_shield");
            // Shield has no range text, so its description starts with "|".
            Assert.Equal("|Personality: Beta|Shields 1 wolves from the next hit|Shields 3 wolves from the next hit", Describe());
            Assert.Equal("ability_shield", GameObject.Find("Level Icon 1").GetComponent<UISprite>().spriteName);
        }

        [Fact]
        public void DisplayPlaysTheAbilityOnACloneWhileThePopupIsHiddenThenDestroysTheClone()
        {
            OpenPopup();
            Commands.Run("click AbilityTabButton");
            Engine.Run(0.5f);
            Commands.Run("click ability_heal");
            // Display hides the popup, enables the camera, switches to NewSkillView and spawns a
            // Midnight clone at twice scale without AnimalMovement.
            Commands.Run("click DisplayAbility");

            GameObject clone = GameObject.Find("Midnight(Clone)");
            Assert.False(Shown("Game Info Tabs"));
            Assert.True(Object.FindObjectOfType<MobileTouchCamera>().enabled);
            Assert.Equal(ViewNames.NewSkillView, MainSceneUIManager.Instance.CurrentView.viewName);
            Assert.Null(clone.GetComponent<AnimalMovement>());
            Assert.Equal(Vector3.one * 2f, clone.transform.localScale);

            // At 0.45 s the popup is still hidden. At 0.55 s it is back, with a PlayerDeath effect
            // and the main view, while the clone still exists.
            Engine.Run(0.45f);
            Assert.False(Shown("Game Info Tabs"));
            Engine.Run(0.1f);
            Assert.True(Shown("Game Info Tabs") && Shown("PlayerDeath(Clone)"));
            Assert.Equal(ViewNames.Main, MainSceneUIManager.Instance.CurrentView.viewName);
            Assert.False(clone == null);
            // Unity's overloaded == reports a destroyed object as null, so destruction is checked
            // with == rather than Assert.Null.
            Engine.Run(0.25f);
            Assert.True(clone == null);
            // The Heal selection survives the display, and the reopened popup disables the camera
            // again.
            Assert.Equal("Healing: 10-20", Text("Ability Range"));
            Assert.False(Object.FindObjectOfType<MobileTouchCamera>().enabled);
        }
    }
}
