using UnityEngine;

namespace CalvaLio
{
    /// <summary>
    /// A promoted game's panel: its title, description and icon; a tap opens the game's link.
    /// </summary>
    public class GamePromoDisplay : MonoBehaviour
    {
        #region Serialized Fields
        [SerializeField] private DynamicLocalizedUILabel title;
        [SerializeField] private DynamicLocalizedUILabel description;
        [SerializeField] private UISprite icon;
        #endregion

        private string link;

        public void SetGameDetails(GamePromoInfo gameInfo)
        {
            title.SetTextFromTerm(gameInfo.TitleTerm);
            description.SetTextFromTerm(gameInfo.DescTerm);
            icon.spriteName = gameInfo.IconName;
            link = gameInfo.Link;
        }

        private void OnClick()
        {
            Application.OpenURL(link);
        }
    }
}
