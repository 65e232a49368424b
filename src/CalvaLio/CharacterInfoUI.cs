/*
 * Shows one character's name, rarity sprite and ability icons, spawns a display model of it under
 * a parent transform and then slides the panel in. The spawned model is exposed through
 * SpawnedCharacter, which AbilityInfoTab clones for ability displays. Pressing the find-in-chest
 * button disables it for two seconds and raises OnChestButtonPressed.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

namespace CalvaLio
{
    public class CharacterInfoUI : MonoBehaviour
    {
        public System.Action OnChestButtonPressed;

        #region Serialized Fields
        [SerializeField] private DynamicLocalizedUILabel characterNameLabel;
        [SerializeField] private UISprite raritySprite;
        [SerializeField] private Transform characterSpawnParent;
        [SerializeField] private DynamicLocalizedUILabel AbilitiesLabel;
        [SerializeField] private UISprite[] abilitySprites;
        [SerializeField] private UIButton findInChestButton;
        [SerializeField] private UIButton findInShop;
        [SerializeField] private string[] raritySpriteNames;

        [SerializeField] private WolfSpawner wolfSpawner;
        #endregion

        public GameObject SpawnedCharacter { get; private set; }

        public void Awake()
        {
            EventDelegate.Add(this.findInChestButton.onClick, new EventDelegate.Callback(RaiseChestButtonPressed));
        }

        public void ShowCharacter(CharacterData character)
        {
            SetCharacterValuesToUI(character);
            UIFramework.Instance.MoveIn(this.transform);
        }

        private void SetCharacterValuesToUI(CharacterData character)
        {
            ChangeCharacterName(character.Name);
            ChangeRaritySprite(character.Rarity);
            // Abilities are looked up for the Alpha personality, while the model is spawned with
            // Beta; the two calls use separate keys.
            ChangeAbilities(AbilityResource.GetAbilitiesForWolf(character.ID, Personality.Alpha));
            SpawnCharacter(new CharModelDataKey(character.ID, Personality.Beta, 30));
        }

        public void Hide()
        {
            UIFramework.Instance.MoveOut(this.transform);
        }

        private void ChangeCharacterName(string nameTerm)
        {
            this.characterNameLabel.SetTextFromTerm(nameTerm);
        }

        private void ChangeRaritySprite(Rarity rarity)
        {
            // Indexes by the enum's integer value, so raritySpriteNames must follow the order of
            // the Rarity enum.
            this.raritySprite.spriteName = this.raritySpriteNames[(int)rarity];
        }

        private void SpawnCharacter(ICharModelDataKey modelKey)
        {
            // Destroys the previous model so only one display model is kept at a time.
            if(this.SpawnedCharacter != null)
            {
                GameObject.Destroy(this.SpawnedCharacter);
            }
            this.SpawnedCharacter = wolfSpawner.SpawnDisplayWolf(modelKey, this.characterSpawnParent, default(Vector3), default(Quaternion)).gameObject;
        }

        private void ChangeAbilities(IList<Abilities> charAbilities)
        {
            int numAbilities = charAbilities.Count;

            // First is always clawAttack
            this.abilitySprites[0].spriteName = AbilityResource.AbilityDatabase[Abilities.ClawAttack].spriteName;
            // Slot 0 is fixed, and slot i+1 takes list entry i for each i below Count-1. For
            // example, three abilities fill slots 1 and 2 from entries 0 and 1; with one ability
            // or none, only slot 0 is set.
            for(int i = 0; i < numAbilities - 1; i++)
            {
                string spriteName = AbilityResource.AbilityDatabase[charAbilities[i]].spriteName;
                this.abilitySprites[i + 1].spriteName = spriteName;
            }
        }

        public void RaiseChestButtonPressed()
        {
            UIFramework.Instance.DisableButtonForSeconds(this.findInChestButton, 2f);
            if (this.OnChestButtonPressed != null)
                this.OnChestButtonPressed();
        }

        public void SetGoToPanelButton()
        {

        }

    }

}
