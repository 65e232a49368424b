/*
 * Builds a grid of cards for every character that is not a quest wolf, keeps one highlighted as
 * selected and shows its details through CharacterInfoUI. Grid setup runs inside generation rather
 * than in Awake. Show generates the cards once, defaults to character data 0 and displays it after
 * a 0.25 second delay. The detail panel's chest button closes the info popup and opens the shop at
 * the chest that matches the selected character's rarity.
 */
using GameAnalyticsSDK;
using System.Collections.Generic;
using UnityEngine;

namespace CalvaLio
{
	public class CharacterInfoTab : MonoBehaviour
	{

		public bool contentIsGenerated { get; private set; }
		public bool contentIsUpdated { get; private set; }

		#region Serialized Fields
		[SerializeField] private UIGrid characterContentGrid;
		[SerializeField] private UIAtlas characterIconAtlas;

		[SerializeField] private GameObject InfoCardPrefab;

		private CharacterData currentlySelectedCharacter;

		[SerializeField] private float cardScaleSixteenByNine;

		[SerializeField] private int columnLimFourByThree;
		[SerializeField] private int columnLimSixteenByNine;

		[SerializeField] private CharacterInfoUI characterInfoUI;

		[SerializeField] private GameInfoPopup gameInfoPopup;
		[SerializeField] private ShopMainMenuUIParent shopParent;

		#endregion

		private float cardScale;

		/// <summary>
		/// Keyed by character ID; only non-quest characters get entries, so a lookup for a quest
		/// wolf would throw.
		/// </summary>
		Dictionary<int, InfoCard> CharInfoCardsByCharID = new Dictionary<int, InfoCard>();

		void Awake()
		{
		}

		private void Initialize()
		{
			cardScale = cardScaleSixteenByNine;

			if (Camera.main.aspect < 1.7f)
			{
				this.characterContentGrid.maxPerLine = columnLimFourByThree;
			}
			else
			{
				this.characterContentGrid.maxPerLine = columnLimSixteenByNine;
			}
		}

		public void Show()
		{
			if (!this.contentIsGenerated)
				this.GenerateCharacterTabContent();

			if (this.currentlySelectedCharacter == null)
			{
				this.currentlySelectedCharacter = CharacterDataContainer.GetCharacterData(0);
			}

			this.PerformActionAfterDelay(() =>
			{
				this.DisplayCharacterInfo(this.currentlySelectedCharacter);
			}, 0.25f);
		}

		public void HideDisplayInfoContent()
		{
			this.characterInfoUI.Hide();
		}

		public void GenerateCharacterTabContent()
		{
			// The column limit is set here, so it is in place before the new cards are laid out.
			this.Initialize();

			foreach (var character in CharacterDataContainer.characterDataList)
			{
				if (!character.isQuestWolf)
				{
					var characterCardObj = Instantiate(this.InfoCardPrefab, this.characterContentGrid.transform);
					characterCardObj.transform.localScale = Vector3.one * cardScale;
					var characterCard = characterCardObj.GetComponent<InfoCard>();
					// Each card gets two handlers: the first shows the character and the second
					// records it as selected. DisplayCharacterInfo also sets the selection.
					characterCard.OnClicked += () => { DisplayCharacterInfo(character); };
					characterCard.OnClicked += () => { currentlySelectedCharacter = character; };
					SetCharacterCardValues(characterCard, character);
					// Add throws on a repeated ID, so generation must happen only once.
					CharInfoCardsByCharID.Add(character.ID, characterCard);
				}
			}

			this.contentIsGenerated = true;
			this.contentIsUpdated = true;
			this.characterContentGrid.repositionNow = true;
		}

		private void DisplayCharacterInfo(CharacterData character)
		{
			if (currentlySelectedCharacter != null)
				CharInfoCardsByCharID[currentlySelectedCharacter.ID].ToggleSelectedSprite(false);

			this.currentlySelectedCharacter = character;
			characterInfoUI.ShowCharacter(character);
			// Removing and then adding keeps exactly one GoToChestView subscription, however many
			// times a character is displayed.
			this.characterInfoUI.OnChestButtonPressed -= GoToChestView;
			this.characterInfoUI.OnChestButtonPressed += GoToChestView;
			CharInfoCardsByCharID[character.ID].ToggleSelectedSprite(true);
		}

		private void GoToChestView()
		{
			this.gameInfoPopup.Hide();
			var shop = MainSceneUIManager.Instance.GetView(ViewNames.Shop) as ShopView;
			shop.shopUI.tabShopUI.ChangeTabIndex(1);
			MainSceneUIManager.Instance.ChangeView(ViewNames.Shop, false);

			// Reads currentlySelectedCharacter at call time, so the chest matches whichever
			// character was last shown.
			shopParent.GoToChestType(PrizeResource.Instance.rarityLevelToChest[this.currentlySelectedCharacter.Rarity]);
		}

		public void UpdateCharacterInfoCards()
		{
			foreach (var character in CharacterDataContainer.characterDataList)
			{
				if (!character.isQuestWolf)
				{
					this.SetCharacterCardValues(CharInfoCardsByCharID[character.ID], character);
				}
			}

			this.contentIsUpdated = true;
		}

		private void SetCharacterCardValues(InfoCard characterCard, CharacterData character)
		{
			characterCard.ChangeNameLabel(character.Name);
			characterCard.ChangeRarityLabel(character.Rarity);
			characterCard.ChangeIconAtlas(characterIconAtlas);
			characterCard.ChangeIcon(character.SpriteIconName);
			characterCard.ToggleSelectedSprite(false);
			characterCard.SetBottomLabelText(string.Empty);
			// Locked characters get the grey overlay; the bottom label is always blank on
			// character cards.
			characterCard.ToggleGreyForeground(!character.Unlocked);
		}
	}
}
