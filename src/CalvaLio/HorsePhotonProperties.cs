using ExitGames.Client.Photon;
using UnityEngine;

namespace CalvaLio
{
    /// <summary>
    /// Publishes which wolf the player has out as a player property, so other clients can show it.
    /// </summary>
    public class HorsePhotonProperties : MonoBehaviour
    {
        public const string CURRENT_WOLF_PROPERTY_KEY = "currentWolf";

        public void SetCurrentHorse(CharEntityID id)
        {
            CharacterEntity character = CharacterManager.Instance.GetCharacter(id);
            PhotonNetwork.player.SetCustomProperties(new Hashtable { { CURRENT_WOLF_PROPERTY_KEY, character.CharDataID } });
        }
    }
}
