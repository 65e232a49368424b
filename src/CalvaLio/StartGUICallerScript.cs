/*
 * Stores the player's setup in PlayerPrefs and gives the Photon player its nickname. Start chooses
 * between the new-player panel and the play button from the saved flag. Either age button saves
 * the name, the age and tutorial mode, raises PlayerPropertiesSet and then calls Play, which loads
 * the main scene.
 */
using System;
using UnityEngine;

namespace CalvaLio
{
    /// <summary>
    /// The start screen: a new player gives a name and whether they are over 13, and starts in
    /// tutorial mode, as does a player whose tutorial was re-enabled; then the main scene loads.
    /// </summary>
    public class StartGUICallerScript : MonoBehaviour
    {
        private const string PLAYER_NAME_KEY = "PlayerName";

        public event Action<bool> PlayerPropertiesSet;

        #region Serialized Fields
        [SerializeField] private UIInput nameInput;
        [SerializeField] private GameObject newPlayerPanel;
        [SerializeField] private GameObject playButton;
        #endregion

        private void Start()
        {
            // Until a name has been saved, the flag reads false, so the name panel shows and the
            // play button hides.
            bool newPlayer = !PlayerPrefsX.GetBool("PlayerNameSet");
            newPlayerPanel.SetActive(newPlayer);
            playButton.SetActive(!newPlayer);
            // A saved name replaces the nickname. Without one, the current nickname is kept.
            PhotonNetwork.player.NickName = PlayerPrefs.GetString(PLAYER_NAME_KEY, PhotonNetwork.player.NickName);
        }

        public void SetOver13()
        {
            SetPlayerProperties(true);
        }

        public void SetUnder13()
        {
            SetPlayerProperties(false);
        }

        private void SetPlayerProperties(bool over13)
        {
            string playerName = nameInput.value.Trim();
            // A blank or whitespace-only name saves nothing, raises no event and loads no scene.
            if (playerName.Length == 0)
            {
                return;
            }
            PlayerPrefs.SetString(PLAYER_NAME_KEY, playerName);
            PhotonNetwork.player.NickName = playerName;
            PlayerPrefsX.SetBool("PlayerNameSet", true);
            PlayerPrefsX.SetBool("PlayerOver13", over13);
            // Each new player starts in tutorial mode.
            PlayerPrefs.SetString("Mode", "Tutorial");
            if (PlayerPropertiesSet != null)
            {
                PlayerPropertiesSet(over13);
            }
            Play();
        }

        public void Play()
        {
            // A re-enabled tutorial runs once.
            if (PlayerPrefsX.GetBool("tutorialEnabled"))
            {
                PlayerPrefs.SetString("Mode", "Tutorial");
                // Mode stays at Tutorial in the prefs; only the re-enable flag is removed.
                PlayerPrefs.DeleteKey("tutorialEnabled");
            }
            TransDDOL.Instance.LoadMainScene();
        }
    }
}
