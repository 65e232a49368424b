using UnityEngine;

namespace CalvaLio.Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// The room: chat (its PhotonView, the chat window, the preview), the likes and their UI,
        /// the player's wolf spawner with its spawn points and wolf prefab, the wolf's controls, and
        /// the camera's navigator.
        /// </summary>
        private static void BuildRoom()
        {
            Transform uiRoot = GameObject.Find("UI Root").transform;
            var chatProperties = ScriptableObject.CreateInstance<ChatProperties>();
            chatProperties.chatNotificationSound = new AudioClip { name = "chat" };
            chatProperties.playerChatTextColour = Color.green;
            chatProperties.playerJoinedTextColour = Color.yellow;
            chatProperties.likeMessageColour = Color.red;
            Create<PhotonView>("Chat").gameObject.AddComponent<Chat>();

            ChatUI window = Create<ChatUI>("Chat Window", uiRoot);
            window.chatProperties = chatProperties;
            window.chatLogText = Create<UILabel>("ChatLog", window.transform);
            window.chatInput = Create<UIInput>("ChatInput", window.transform);
            Button("Send", window.transform, window, "SendChat");
            Button("Close", window.transform, window, "Hide");
            HidePanelChildren(window.transform);

            ChatPreviewParent preview = Create<ChatPreviewParent>("Chat Preview", uiRoot);
            preview.chatProperties = chatProperties;
            preview.chatWindow = window;
            preview.chatShownParent = Create<ButtonChecks>("Chat Shown", preview.transform).transform;
            preview.latestMessages = Button("Latest Messages", preview.chatShownParent, window, "Show").gameObject.AddComponent<UILabel>();
            preview.latestMessages.width = 300;
            preview.chatOpenButton = preview.chatPreviewParent = Button("ChatOpen", preview.transform, window, "Show").transform;
            preview.showHideChatButton = Button("Hide Button", preview.transform, preview, "SwitchShowHideChatElements");
            preview.hideButton = preview.showHideChatButton.transform;
            Create<UILabel>("Hide Label", preview.hideButton).text = "Hide";
            preview.hideButton.GetChild(0).gameObject.AddComponent<LabelSwitcher>().Set("firstTerm", "Chat_hide").Set("secondTerm", "Chat_show");

            Create<LikesUI>("Likes UI", uiRoot).Set("myWolfLikesLabel", Create<UILabel>("MyWolfLikes", uiRoot)).Set("remainingLikesLabel", Create<UILabel>("LikesLeft", uiRoot));
            Create<PhotonView>("Likes").gameObject.AddComponent<LikesController>().likeSound = new AudioClip { name = "like" };
            HorseAnimatorUIParent controls = Create<HorseAnimatorUIParent>("Wolf Controls", uiRoot);
            UILabel wolfName = Create<UILabel>("Wolf Name", controls.transform);
            controls.Set("wolfNameLabel", wolfName);
            wolfName.gameObject.SetActive(false);

            GameObject.Find("Main Camera").AddComponent<MainViewNavigator>();
            GameObject wolfPrefab = Engine.Prefab("Wolf");
            // The wolf runs faster than a hunted prey (6).
            wolfPrefab.AddComponent<AnimalMovement>().Set("runSpeed", 10f);
            wolfPrefab.AddComponent<PhotonView>();
            wolfPrefab.AddComponent<WolfBody>();
            PlayerSpawner spawner = Create<PlayerSpawner>("Spawner");
            spawner.gameObject.AddComponent<WolfSpawner>().Set("wolfPrefab", wolfPrefab);
            spawner.gameObject.AddComponent<HorsePhotonProperties>();
            spawner.spawnPositionsParent = Create("Spawn Points").transform;
            for (int i = 0; i < 3; i++)
            {
                Create("Spawn " + i, spawner.spawnPositionsParent).transform.position = new Vector3(10f * i, 0f, 5f);
            }
        }
    }
}
