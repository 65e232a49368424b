/*
 * A clickable card view whose setters change its icon, atlas, name, rarity text and bottom text.
 * Other setters toggle its rarity label, grey overlay and selection highlight. Button clicks are
 * passed on through the OnClicked action, so owners subscribe to that action rather than to the
 * button.
 */
using System;
using UnityEngine;

namespace CalvaLio
{
    public class InfoCard : MonoBehaviour
    {
        [SerializeField] private DynamicLocalizedUILabel rarityLabel;
        [SerializeField] private UILabel bottomLabel;
        [SerializeField] private UISprite icon;
        [SerializeField] private DynamicLocalizedUILabel nameLabel;
        [SerializeField] private WolfRarityColorsSO wolfRarityColorSO;
        [SerializeField] private UISprite greyForegroundSprite;
        [SerializeField] private UIButton button;
        [SerializeField] private UISprite cardSelectedSprite;

        public Action OnClicked;
        
        private void Awake()
        {
            // The handler is registered in Awake, so a click that comes before any owner has
            // subscribed is simply dropped by the null-conditional invoke.
            EventDelegate.Add(button.onClick, RaiseOnClicked);
        }

        private void RaiseOnClicked()
        {
            OnClicked?.Invoke();
        }
        
        public void ChangeIcon(string spriteName)
        {
            icon.spriteName = spriteName;
        }

        public void ToggleRarityLabel(bool toggle)
        {
            rarityLabel.gameObject.SetActive(toggle);
        }
        
        public void ChangeIconAtlas(UIAtlas atlas)
        {
            icon.atlas = atlas;
        }
        
        public void ChangeRarityLabel(Rarity rarity)
        {
            // The color comes from the rarity color asset, and the enum value's name is used as
            // the localization term, so a value named Common looks up the term "Common".
            rarityLabel.UiLabel.color = wolfRarityColorSO.GetColorForRarity(rarity);
            rarityLabel.SetTextFromTerm(rarity.ToString());
        }
        
        public void ChangeNameLabel(string nameTerm)
        {
            nameLabel.SetTextFromTerm(nameTerm);
        }

        public void ToggleGreyForeground(bool toggle)
        {
            greyForegroundSprite.gameObject.SetActive(toggle);
        }
        
        public void SetBottomLabelText(string text)
        {
            bottomLabel.text = text;
        }
        
        public void ToggleSelectedSprite(bool toggle)
        {
            cardSelectedSprite.gameObject.SetActive(toggle);
        }
    }
}
