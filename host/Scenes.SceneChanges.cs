using UnityEngine;

namespace CalvaLio.Host
{
    /// <summary>The scenes around the game: Init (the lasting TransDDOL), Start (the start screen) and Trans (the loader between scenes).</summary>
    public static partial class Scenes
    {
        private static void RegisterSceneChanges()
        {
            Engine.RegisterScene("Init", Init);
            Engine.RegisterScene("Start", StartScreen);
            Engine.RegisterScene("Trans", Trans);
        }

        private static void Init()
        {
            Create("UI Root");
            TransDDOL trans = Create<TransDDOL>("TransDDOL");
            trans.fadeInGui = Fade("FadeIn", 0f, 1f);
            trans.fadeOutGui = Fade("FadeOut", 1f, 0f);
            Create<InitSceneLoader>("InitLoader");
        }

        /// <summary>A full-screen cover whose tween takes its alpha from one value to the other.</summary>
        private static GameObject Fade(string name, float from, float to)
        {
            GameObject fade = Engine.Prefab(name);
            fade.AddComponent<UISprite>().alpha = from;
            TweenAlpha tween = fade.AddComponent<TweenAlpha>();
            tween.from = from;
            tween.to = to;
            tween.duration = 0.5f;
            return fade;
        }

        private static void StartScreen()
        {
            Transform uiRoot = Create("UI Root").transform;
            StartGUICallerScript startScreen = Create<StartGUICallerScript>("StartScreen", uiRoot);
            GameObject newPlayer = Create("NewPlayer", startScreen.transform);
            UIInput nameInput = Create<UIInput>("NameInput", newPlayer.transform);
            Button("Over13Button", newPlayer.transform, startScreen, "SetOver13");
            Button("Under13Button", newPlayer.transform, startScreen, "SetUnder13");
            startScreen.Set("nameInput", nameInput)
                .Set("newPlayerPanel", newPlayer)
                .Set("playButton", Button("PlayButton", startScreen.transform, startScreen, "Play").gameObject);
            BuildStartScreenFacebook(startScreen);
        }

        private static void Trans()
        {
            Camera camera = Create<Camera>("Main Camera");
            camera.tag = "MainCamera";
            Create("UI Root");
            Create<TransSceneLoader>("Loader");
        }
    }
}
