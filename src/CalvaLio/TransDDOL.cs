/*
 * Keeps a single persistent loader across scene loads and routes scene changes through a "Trans"
 * scene. LoadScene records and leaves the current room, remembers the scene it came from and the
 * scene to load, then loads the target asynchronously. The target is normally Trans, and
 * activation is held until a fade-in has played. LoadFromTrans then loads SceneToLoad with the
 * same coroutine. isLoading blocks new loads until sceneLoaded fires, which fades out and resumes
 * Photon's message queue outside Trans.
 */
using System.Collections;
using UnityEngine;

namespace CalvaLio
{
    public class TransDDOL : MonoBehaviour
    {
        public static TransDDOL Instance { get; private set; }

        /// <summary>
        /// Name of the scene that was active when the last LoadScene began.
        /// </summary>
        public string CameFrom { get; private set; }
        public string SceneToLoad { get; set; }

        public Room PreviousRoom { get; private set; }

        private Room _leftRoom;
        private Room LeftRoom {
            get
            {
                return this._leftRoom;
            }
            set
            {
                // Shifts the old value into PreviousRoom before storing the new one. After leaving
                // room A and then loading from outside any room, PreviousRoom is A and LeftRoom is
                // null. In offline mode the new value is dropped and null is stored.
                this.PreviousRoom = this.LeftRoom;
                if (!PhotonNetwork.offlineMode)
                {
                    this._leftRoom = value;
                }
                else
                {
                    this._leftRoom = null;
                }
            }
        }
        public bool lookingForSoloRoom;
        public bool OfflineScene { get; private set; }
        public bool disallowSceneChange;

        public bool ShowRoomList { get; private set; }

        /// <summary>
        /// SceneToLoad must be set before this is read. Any name other than "Start" maps to MAIN.
        /// </summary>
        public RoomType RoomTypeToJoin
        {
            get
            {
                if (this.SceneToLoad.Equals("MainScene")) { return RoomType.MAIN; }
                if (this.SceneToLoad.Equals("Start")) { return RoomType.START; }
                return RoomType.MAIN;
            }
        }

        public bool PlayOfflinePref { get; private set; }
        private const string OFFLINE_PREF_KEY = "KeepMainOffline";

        public GameObject fadeInGui;
        public GameObject fadeOutGui;

        /// <summary>
        /// Set when a load begins and cleared only in OnSceneWasLoaded. While it is set, LoadScene
        /// and LoadFromTrans do nothing.
        /// </summary>
        private bool isLoading = false;
        private AsyncOperation async;

        private bool keepOpen = false;

        void Awake()
        {
            if (Instance == null)
            {
                //if not set, set it as the instance
                Instance = this;
            }
            if (Instance == this)
            {
                //if it is, make sure it persists
                DontDestroyOnLoad(this.gameObject);
                // The kept instance plays the fade-out over the starting scene right away.
                FadeOut();
                this.PlayOfflinePref = PlayerPrefsX.GetBool(OFFLINE_PREF_KEY, false);

                // Registered only by the kept instance. A duplicate is destroyed before it could
                // subscribe.
                UnityEngine.SceneManagement.SceneManager.sceneLoaded += OnSceneWasLoaded;
            }
            else
            {
                //this removes any duplicate instances, keeping the original
                Destroy(this.gameObject);
            }
        }

        void Update()
        {
            // Quit on android when back button is pressed.
            if (Input.GetKey("escape"))
            {
                Application.Quit();
            }
        }

        void OnSceneWasLoaded(UnityEngine.SceneManagement.Scene scene, UnityEngine.SceneManagement.LoadSceneMode mode)
        {
            if (Instance == this)
            {
                this.FadeOut();
                this.isLoading = false;

                // Photon's message queue is resumed only once a scene other than Trans is active.
                if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "Trans")
                {
                    PhotonNetwork.isMessageQueueRunning = true;
                }
            }
        }

        public bool PreviousRoomMatchesRoomType()
        {
            // False when no previous room was recorded. Otherwise the room name's type is compared
            // with the type implied by SceneToLoad.
            if (this.PreviousRoom == null) { return false; }
            if (RoomNameUtility.GetRoomType(this.PreviousRoom.Name) == this.RoomTypeToJoin) { return true; }
            return false;
        }

        public void FadeOut()
        {
            var fadeOut = NGUITools.AddChild(GameObject.Find("UI Root"), this.fadeOutGui);
            // Placed in front at z -200 under "UI Root". The fade starts after 0.2 s, and the
            // check in FadeOutDelay skips an overlay destroyed in the meantime.
            fadeOut.transform.localPosition = new Vector3(0, 0, -200);
            StartCoroutine(FadeOutDelay(fadeOut, 0.2f));
        }

        private IEnumerator FadeOutDelay(GameObject fadeOut, float delay)
        {
            yield return new WaitForSeconds(delay);
            if (fadeOut)
            {
                fadeOut.GetComponent<TweenAlpha>().PlayForward();
            }
        }

        public void FadeIn()
        {
            var fadeIn = NGUITools.AddChild(GameObject.Find("UI Root"), fadeInGui);
            fadeIn.transform.localPosition = new Vector3(0, 0, -200);
            fadeIn.GetComponent<TweenAlpha>().PlayForward();

            // We're loading back to trans, keep this open a bit longer so we don't see the live state.
            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Trans" && Camera.main)
            {
                // A far clip plane of 2 renders almost nothing behind the fade.
                Camera.main.farClipPlane = 2;
            }
        }

        public void ChooseMainRoom()
        {
            // Leaves lookingForSoloRoom as it is, unlike the online branch of LoadMainScene.
            this.ShowRoomList = true;
            this.OfflineScene = false;

            LoadScene("MainScene");
        }

        public void SwitchOfflinePreference()
        {
            this.PlayOfflinePref = !this.PlayOfflinePref;
            PlayerPrefsX.SetBool(OFFLINE_PREF_KEY, this.PlayOfflinePref);
        }

        public void LoadMainScene()
        {
            // The stored offline preference diverts to the offline load. Otherwise the room-list
            // and solo flags are cleared before loading MainScene online.
            if (this.PlayOfflinePref)
            {
                LoadMainSceneOffline();
            }
            else
            {
                this.ShowRoomList = false;
                this.OfflineScene = false;
                this.lookingForSoloRoom = false;

                LoadScene("MainScene");
            }
        }

        public void LoadMainSceneOffline()
        {
            this.ShowRoomList = false;
            this.OfflineScene = true;

            LoadScene("MainScene");
        }

        public void LoadStartScene()
        {
            this.ShowRoomList = false;
            this.OfflineScene = true;

            LoadScene("Start");
        }

        /// <summary>
        /// Loads SceneToLoad directly, without leaving a room or updating CameFrom.
        /// </summary>
        public void LoadFromTrans()
        {
            if (!this.isLoading)
            {
                StartCoroutine(ChangeScene(this.SceneToLoad));

                this.isLoading = true;
            }
        }

        public void LoadSceneDirect(string scene)
        {
            // The scene serves as both the stored SceneToLoad and the scene actually loaded, which
            // skips Trans.
            LoadScene(scene, scene);
        }

        private void LoadScene(string sceneToLoad, string sceneToChangeTo = "Trans")
        {
            if (!this.isLoading)
            {
                if (PhotonNetwork.inRoom)
                {
                    this.LeftRoom = PhotonNetwork.room;
                    PhotonNetwork.LeaveRoom();
                }
                else
                {
                    this.LeftRoom = null;
                }

                CameFrom = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
                // With disallowSceneChange set, the room is still left and isLoading is still
                // raised, but no load is started.
                if (!this.disallowSceneChange)
                {
                    this.SceneToLoad = sceneToLoad;

                    StartCoroutine(ChangeScene(sceneToChangeTo));
                }

                this.isLoading = true;
            }
        }

        private IEnumerator ChangeScene(string sceneName)
        {
            async = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(sceneName);
            // Activation is held so the fade-in can play over the old scene. Unity reports
            // progress 0.9 once a load is ready and waiting for activation.
            async.allowSceneActivation = false;

            while (!async.isDone)
            {       
                if (async.progress == 0.9f)
                {
                    // If we needed to wait.
                    FadeIn();
                    // Half a second for the fade before the swap. The loop then keeps yielding
                    // until isDone.
                    yield return new WaitForSeconds(0.5f);

                    async.allowSceneActivation = true;
                }
                yield return null;
            }
        }
    }
}
