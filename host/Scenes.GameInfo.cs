/*
 * Builds the game info popup, the shop and skill views, a particle manager, and the animators of
 * the Wolf and Wolf Cub prefabs loaded from Resources. The shop and skill views reach the
 * MainSceneUIManager on Views by being added to its private views list through reflection. The
 * wolf and ability tabs share one info card prefab and are given each other's info panels, and the
 * tab switcher holds both tabs. The lookups by name need UI Root, Views, Main Camera and Spawner
 * to exist already.
 */
using System.Collections.Generic;
using System.Reflection;
using BitBenderGames;
using UnityEngine;

namespace CalvaLio.Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// The game info popup (opened by Open Game Info, closed by GameInfoClose): its tab buttons
        /// WolfTabButton and AbilityTabButton, the wolf and ability tabs with their grids and info
        /// panels (FindInChest, DisplayAbility), the info card prefab (a copy is named after its
        /// icon, e.g. wolf_freki or ability_heal, for `click`), the shop view with its chest tab,
        /// the skill view, the particle manager, and the wolf prefabs' animators.
        /// </summary>
        private static void BuildGameInfo()
        {
            Transform uiRoot = GameObject.Find("UI Root").transform;
            // These prefabs come from Resources rather than Engine.Prefab, and a missing one
            // leaves prefab null so GetComponent throws. An animator already present is reused
            // instead of a second one being added, and it gets the same half-second Attack,
            // Special and Howl states as the battle fighters.
            foreach (string prefabName in new[] { "Wolf", "Wolf Cub" })
            {
                GameObject prefab = Resources.Load<GameObject>(prefabName);
                Animator animator = prefab.GetComponent<Animator>() ?? prefab.AddComponent<Animator>();
                animator.AddBehaviour<BattleIdleEnteredSMB>();
                foreach (string trigger in new[] { "Attack", "Special", "Howl" })
                {
                    animator.AddTriggeredState(trigger, 0.5f, "Idle");
                }
            }
            // The particle manager knows one effect, the PlayerDeath prefab.
            Create<ParticleManager>("Particle Manager").Set("particleEffectPrefabs", new List<GameObject> { Engine.Prefab("PlayerDeath") });

            ShopView shop = Create<ShopView>("Shop", uiRoot);
            shop.viewName = ViewNames.Shop;
            shop.shopUI = Create<ShopMainMenuUIParent>("Shop Menu", shop.transform);
            TabSwitcher shopTabs = shop.shopUI.tabShopUI = Create<TabSwitcher>("Shop Tabs", shop.shopUI.transform);
            Transform chestOffers = Create("Chest Offers", shopTabs.transform).transform;
            // Five chest offers are named by casting 0 to 4 to ChestType and placed 300 units
            // apart on x, at 0, 300, 600, 900 and 1200.
            var offers = new Transform[5];
            for (int i = 0; i < offers.Length; i++)
            {
                offers[i] = Create(((ChestType)i).ToString(), chestOffers).transform;
                offers[i].localPosition = new Vector3(300f * i, 0f, 0f);
            }
            shop.shopUI.Set("chestOffersParent", chestOffers).Set("chestOffers", offers);
            // The Wolf Offers content is created empty by name, while the chest offers tab reuses
            // the Chest Offers transform made above.
            shopTabs.Set("tabs", new[] { Tab("WolfOffersTab", "Wolf Offers", shopTabs.transform), Tab("ChestOffersTab", chestOffers, shopTabs.transform) });
            chestOffers.gameObject.SetActive(false);
            SkillTransformationView skillView = Create<SkillTransformationView>("Skill View", uiRoot);
            skillView.viewName = ViewNames.NewSkillView;
            MainSceneUIManager views = GameObject.Find("Views").GetComponent<MainSceneUIManager>();
            // The views field is private, so it is read by reflection. Adding to the list it
            // returns changes the manager's own list. If the field is absent, GetField returns
            // null and GetValue throws.
            var viewList = (List<UIView>)typeof(MainSceneUIManager).GetField("views", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(views);
            viewList.Add(shop);
            viewList.Add(skillView);

            GameInfoPopup popup = Create<GameInfoPopup>("GameInfoPopup", uiRoot);
            GameInfoTabSwitcher switcher = Create<GameInfoTabSwitcher>("Game Info Tabs", popup.transform);
            Button("GameInfoClose", popup.transform, popup, "Hide");
            Button("Open Game Info", uiRoot, popup, "Show");
            // The popup's MobileTouchCamera is added onto the existing Main Camera.
            popup.Set("gameInfoTabSwitcher", switcher).Set("mobileTouchCam", GameObject.Find("Main Camera").AddComponent<MobileTouchCamera>());
            // One card prefab is shared by the wolf and ability tabs.
            GameObject card = InfoCardPrefab();

            CharacterInfoTab wolfTab = Create<CharacterInfoTab>("Wolf Tab", switcher.transform);
            CharacterInfoUI wolfInfo = Create<CharacterInfoUI>("Wolf Info", wolfTab.transform);
            // The five rarity sprite names run common, endangered, mighty, rare, hero, the same
            // order as the card's rarity colours.
            wolfInfo.Set("characterNameLabel", Create<DynamicLocalizedUILabel>("Wolf Name", wolfInfo.transform))
                .Set("raritySprite", Create<UISprite>("Wolf Rarity", wolfInfo.transform))
                .Set("characterSpawnParent", Create("Wolf Model", wolfInfo.transform).transform)
                .Set("abilitySprites", new[] { Create<UISprite>("Wolf Ability 0", wolfInfo.transform), Create<UISprite>("Wolf Ability 1", wolfInfo.transform) })
                .Set("findInChestButton", Create<UIButton>("FindInChest", wolfInfo.transform))
                .Set("raritySpriteNames", new[] { "rarity_common", "rarity_endangered", "rarity_mighty", "rarity_rare", "rarity_hero" })
                .Set("wolfSpawner", GameObject.Find("Spawner").GetComponent<WolfSpawner>());
            // Both tabs use card scale 1 on 16:9 screens and at most 3 columns on 4:3 or 4 on
            // 16:9. The wolf tab is also given the popup and the shop menu.
            wolfTab.Set("characterContentGrid", Create<UIGrid>("Wolf Grid", wolfTab.transform)).Set("characterIconAtlas", Create<UIAtlas>("Wolf Icons"))
                .Set("InfoCardPrefab", card).Set("cardScaleSixteenByNine", 1f).Set("columnLimFourByThree", 3).Set("columnLimSixteenByNine", 4)
                .Set("characterInfoUI", wolfInfo).Set("gameInfoPopup", popup).Set("shopParent", shop.shopUI);

            AbilityInfoTab abilityTab = Create<AbilityInfoTab>("Ability Tab", switcher.transform);
            AbilityInfoUI abilityInfo = Create<AbilityInfoUI>("Ability Info", abilityTab.transform);
            // Three ability levels, each with an icon and a description label, are written
            // straight into the array's elements.
            var levels = new AbilitySpriteAndDescrition[3];
            for (int i = 0; i < levels.Length; i++)
            {
                levels[i].abilitySprite = Create<UISprite>("Level Icon " + i, abilityInfo.transform);
                levels[i].abilityDescription = Create<DynamicLocalizedUILabel>("Level Description " + i, abilityInfo.transform);
            }
            abilityInfo.Set("abilityNameLabel", Create<DynamicLocalizedUILabel>("Ability Name", abilityInfo.transform))
                .Set("damageRangeLabel", Create<DynamicLocalizedUILabel>("Ability Range", abilityInfo.transform))
                .Set("abilitySpritesWithDescriptions", levels)
                .Set("personalityLabel", Create<DynamicLocalizedUILabel>("Ability Personality", abilityInfo.transform))
                .Set("abilityIcon", Create<UISprite>("Ability Icon", abilityInfo.transform))
                .Set("displayAbilityButton", Create<UIButton>("DisplayAbility", abilityInfo.transform));
            // The ability tab is also given the wolf info panel.
            abilityTab.Set("abilityContentGrid", Create<UIGrid>("Ability Grid", abilityTab.transform)).Set("abilityIconAtlas", Create<UIAtlas>("Ability Icons"))
                .Set("InfoCardPrefab", card).Set("cardScaleSixteenByNine", 1f).Set("columnLimFourByThree", 3).Set("columnLimSixteenByNine", 4)
                .Set("abilityInfoUI", abilityInfo).Set("characterInfoUI", wolfInfo);

            // The switcher holds both panels and both tabs, and its tab buttons WolfTabButton and
            // AbilityTabButton show each tab's own transform.
            switcher.Set("characterInfoUI", wolfInfo).Set("abilityInfoUI", abilityInfo).Set("characterInfoTab", wolfTab).Set("abilityInfoTab", abilityTab)
                .Set("tabs", new[] { Tab("WolfTabButton", wolfTab.transform, switcher.transform), Tab("AbilityTabButton", abilityTab.transform, switcher.transform) });
            // Both info panels start inactive before HidePanelChildren hides the popup's contents.
            wolfInfo.gameObject.SetActive(false);
            abilityInfo.gameObject.SetActive(false);
            HidePanelChildren(popup.transform);
        }

        private static TabInfo Tab(string buttonName, string contentName, Transform parent)
        {
            // Creates an empty content object named contentName under parent, then builds the tab
            // as the overload below does.
            return Tab(buttonName, Create(contentName, parent).transform, parent);
        }

        private static TabInfo Tab(string buttonName, Transform content, Transform parent)
        {
            // The button and the content share the given parent.
            return new TabInfo { tabButton = Create<UIButton>(buttonName, parent), tabContent = content };
        }

        /// <summary>The info card: its button, icon, name, rarity, count, grey foreground and selection sprite.</summary>
        private static GameObject InfoCardPrefab()
        {
            GameObject card = Engine.Prefab("InfoCard");
            // Each rarity gets a colour: common white, endangered green, mighty blue, rare yellow,
            // hero red.
            var colors = ScriptableObject.CreateInstance<WolfRarityColorsSO>();
            colors.CommonColor = Color.white;
            colors.EndangeredColor = Color.green;
            colors.MightyColor = Color.blue;
            colors.RareColor = Color.yellow;
            colors.HeroColor = Color.red;
            UISprite icon = Create<UISprite>("Icon", card.transform);
            // The same icon sprite is given to NameAfterIcon and to InfoCard, so the card's name
            // follows the sprite InfoCard shows.
            card.AddComponent<NameAfterIcon>().icon = icon;
            card.AddComponent<InfoCard>().Set("rarityLabel", Create<DynamicLocalizedUILabel>("Rarity", card.transform))
                .Set("bottomLabel", Create<UILabel>("Count", card.transform)).Set("icon", icon)
                .Set("nameLabel", Create<DynamicLocalizedUILabel>("Name", card.transform)).Set("wolfRarityColorSO", colors)
                .Set("greyForegroundSprite", Create<UISprite>("Grey", card.transform)).Set("button", card.AddComponent<UIButton>())
                .Set("cardSelectedSprite", Create<UISprite>("Selected", card.transform));
            return card;
        }

        /// <summary>Host only: names a card after its icon once it is set, so `click` can pick the card.</summary>
        private class NameAfterIcon : MonoBehaviour
        {
            public UISprite icon;

            private void Start()
            {
                // Start runs once, before the copy's first update, so the name comes from
                // spriteName as it stands then, and a later sprite change does not rename the
                // card.
                name = icon.spriteName;
            }
        }
    }
}
