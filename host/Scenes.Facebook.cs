using UnityEngine;

namespace CalvaLio.Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// Facebook: the controller with its screenshot taker, and the app-event logger wired to it,
        /// the wolves' habitat, the model and the IAP controller. Built before the
        /// tutorial, so the logger starts first and hears the tutorial that starts with the scene.
        /// </summary>
        private static void BuildFacebook()
        {
            GameObject facebook = Create("Facebook");
            facebook.AddComponent<ScreenshotTaker>();
            facebook.AddComponent<FacebookAppEventLogger>()
                .Set("fbController", facebook.AddComponent<FacebookController>())
                .Set("stableController", Create<HabitatController>("Habitat"))
                .Set("oversightModel", GameObject.Find("Model").GetComponent<OversightModel>())
                .Set("iapController", Create<IAPController>("IAP"));
        }

        /// <summary>The logger hears the tutorial and the story board, built after it.</summary>
        private static void WireFacebookLogger()
        {
            GameObject.Find("Facebook").GetComponent<FacebookAppEventLogger>()
                .Set("tutorialEvent", GameObject.Find("tutorialmainscene").GetComponent<TutorialEvent>())
                .Set("storyBoard", GameObject.Find("StoryBoard").GetComponent<StoryBoardState>());
        }

        /// <summary>
        /// The start screen's app-event logger, which hears the new player's age; it reads the
        /// player's level from a model of its own that stays disabled (the main scene's runs the game).
        /// </summary>
        private static void BuildStartScreenFacebook(StartGUICallerScript startScreen)
        {
            GameObject facebook = Create("Facebook");
            OversightModel model = facebook.AddComponent<OversightModel>();
            model.enabled = false;
            facebook.AddComponent<FacebookAppEventLogger>().Set("oversightModel", model).Set("startGUICaller", startScreen);
        }
    }
}
