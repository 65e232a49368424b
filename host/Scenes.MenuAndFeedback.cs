using UnityEngine;

namespace CalvaLio.Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// The menu (hidden until shown) with its tabs: a blank settings tab and the more games tab,
        /// whose grid holds a placeholder panel and fills from the promo panel prefab; the More Games
        /// button that opens the menu on that tab; the dialog prefabs of UIFramework; and
        /// "Feedback", the early feedback asker with its particles, rate-us panel prefab and the
        /// meat supply as its food, which the model asks.
        /// </summary>
        private static void BuildMenuAndFeedback()
        {
            Transform uiRoot = GameObject.Find("UI Root").transform;
            MenuUI menu = Create<MenuUI>("Menu", uiRoot);
            TabUI tabs = Create<TabUI>("Menu Tabs", menu.transform);
            GameObject settingsTab = Create("Settings Tab", tabs.transform);
            MoreGamesTab moreGamesTab = Create<MoreGamesTab>("More Games Tab", tabs.transform);
            moreGamesTab.gameObject.SetActive(false);
            tabs.Set("tabs", new[] { settingsTab, moreGamesTab.gameObject });
            moreGamesTab.gamesGrid = Create<UIGrid>("Games Grid", moreGamesTab.transform);
            Create("Game Promo Placeholder", moreGamesTab.gamesGrid.transform);
            GameObject promo = Engine.Prefab("Game Promo");
            promo.AddComponent<GamePromoDisplay>().Set("title", Create<DynamicLocalizedUILabel>("Title", promo.transform))
                .Set("description", Create<DynamicLocalizedUILabel>("Description", promo.transform)).Set("icon", Create<UISprite>("Icon", promo.transform));
            moreGamesTab.gamePromoPrefab = promo;
            Button("Close Menu", menu.transform, menu, "Hide");
            HidePanelChildren(menu.transform);
            MoreGamesButton moreGames = Create<UIButton>("More Games", uiRoot).gameObject.AddComponent<MoreGamesButton>();
            moreGames.menuTabs = tabs;
            moreGames.tabNum = 1;

            UIFramework framework = uiRoot.GetComponent<UIFramework>();
            framework.dialog1 = CreateDialogPrefab("Dialog1", true);
            framework.dialog3 = CreateDialogPrefab("Dialog3", false);
            RateUsPanel rateUs = Engine.Prefab("Rate Us").AddComponent<RateUsPanel>();
            Button("Close Rate Us", rateUs.transform, rateUs, "Hide");
            HidePanelChildren(rateUs.transform);

            EarlyFeedbackAsker asker = Create<EarlyFeedbackAsker>("Feedback");
            asker.wonParticles = Engine.Prefab("Won Particles");
            asker.wonParticlesSpawn = Create("Won Particles Spawn", asker.transform).transform;
            asker.rateUsPanelPrefab = rateUs.gameObject;
            asker.food = GameObject.Find("Meat Supply").GetComponent<Supply>();
            GameObject.Find("Model").GetComponent<OversightModel>().earlyFeedbackAsker = asker;
        }

        /// <summary>A dialog prefab: header, body, icon, the first button, the second one and the close button when it has two.</summary>
        private static GameObject CreateDialogPrefab(string name, bool twoButtons)
        {
            GameObject prefab = Engine.Prefab(name);
            Transform t = prefab.transform;
            DialogPanel dialog = prefab.AddComponent<DialogPanel>().Set("header", Create<DynamicLocalizedUILabel>("Header", t))
                .Set("body", Create<DynamicLocalizedUILabel>("Body", t)).Set("icon", Create<UISprite>("Icon", t));
            UIButton button1 = Create<UIButton>("Dialog Button1", t);
            dialog.Set("button1", button1).Set("button1Label", Create<DynamicLocalizedUILabel>("Label", button1.transform));
            if (twoButtons)
            {
                UIButton button2 = Create<UIButton>("Dialog Button2", t);
                dialog.Set("button2", button2).Set("button2Label", Create<DynamicLocalizedUILabel>("Label", button2.transform));
                dialog.Set("closeButton", Create<UIButton>("Dialog Close", t));
            }
            HidePanelChildren(t);
            return prefab;
        }
    }
}
