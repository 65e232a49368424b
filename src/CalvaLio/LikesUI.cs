using UnityEngine;

namespace CalvaLio
{
    /// <summary>
    /// Shows the likes of the player's wolf and the likes the player has left to give today.
    /// </summary>
    public class LikesUI : MonoBehaviour
    {
        #region Serialized Fields
        [SerializeField] private UILabel myWolfLikesLabel;
        [SerializeField] private UILabel remainingLikesLabel;
        #endregion

        public void UpdateMyHorseLikes(int likes)
        {
            myWolfLikesLabel.text = likes.ToString();
        }

        public void UpdateRemainingLikes(int remainingLikes)
        {
            remainingLikesLabel.text = remainingLikes.ToString();
        }
    }
}
