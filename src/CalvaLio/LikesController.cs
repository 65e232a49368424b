/*
 * Lets the local player spend a daily-limited like on another player's wolf over Photon. It keeps
 * the like count shown in the UI and the count published to the network in step. LikesModel
 * enforces the daily limit, and the like itself is applied by an RPC on the wolf owner's client.
 */
using UnityEngine;
using ExitGames.Client.Photon;

namespace CalvaLio
{
    public class LikesController : Photon.MonoBehaviour
    {
        public const string LIKES_PROPERTY_KEY = "likesCount";

        public AudioClip likeSound;

        private LikesModel likesModel;
        private LikesUI likesUI;
        private OversightModel oversightModel;

        void Awake()
        {
            oversightModel = FindObjectOfType<OversightModel>();
            likesUI = FindObjectOfType<LikesUI>();
            likesModel = new LikesModel();
        }

        public void WolfChanged(CharacterEntity character)
        {
            UpdateLikesCount(character);
            UpdateRemainingLikes();
        }

        /// <summary>
        /// Returns true when a like was sent. The RPC runs on the owner's client against whatever
        /// wolf is selected there, and the like is counted locally only after sending.
        /// </summary>
        public bool GiveLikeToHorse(PhotonView wolfPhotonView)
        {
            if (likesModel.GetLikesRemainingToday() > 0)
            {
                photonView.RPC("AddLikeToCurrentWolf", wolfPhotonView.owner);
                Chat.Instance.SendLikeMessageToPlayer(wolfPhotonView.owner);
                likesModel.LikeUsed();
                UpdateRemainingLikes();
                SoundManager.Instance.PlayOnce(likeSound);
                return true;
            }
            oversightModel.ShowInfo("You have used all your likes for today.");
            return false;
        }

        [PunRPC]
        void AddLikeToCurrentWolf()
        {
            CharacterEntity character = oversightModel.SelectedWolf;
            character.likes++;
            CharacterManager.Instance.SaveCharacter(character);
            UpdateLikesCount(character);
        }

        void UpdateLikesCount(CharacterEntity character)
        {
            int likes = character.likes;
            // Publishes the count as a custom player property under likesCount so other clients
            // can read it.
            Hashtable playerProperties = new Hashtable { { LIKES_PROPERTY_KEY, likes } };
            PhotonNetwork.player.SetCustomProperties(playerProperties);
            likesUI.UpdateMyHorseLikes(likes);
        }

        void UpdateRemainingLikes()
        {
            likesUI.UpdateRemainingLikes(likesModel.GetLikesRemainingToday());
        }
    }
}
