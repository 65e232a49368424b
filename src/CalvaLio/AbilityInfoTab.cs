/*
 * Builds a grid of clickable cards, one for each entry in the ability database, and keeps one card
 * highlighted as the current selection. The selected ability's details go to AbilityInfoUI. Show
 * builds the cards on first use, defaults the selection to ClawAttack and applies it after a short
 * delay. When AbilityInfoUI's display button fires, the model CharacterInfoUI last spawned is
 * cloned in front of the camera and handed to the skill transformation view. A stored handler
 * removes that clone when the transformation ends, and the two public Actions let other code react
 * to the start and end of the display.
 */
using GameAnalyticsSDK;
using System;
using UnityEngine;
using DG.Tweening;

namespace CalvaLio
{
	public class AbilityInfoTab : MonoBehaviour, IInfoTab
	{
		/// <summary>
		/// Raised after the transformation view is configured and just before the view switch, so
		/// listeners see the performer already placed.
		/// </summary>
		public Action OnPerformAbilityDisplay;
		/// <summary>
		/// Raised from the cleanup handler once the transformation view reports its end, before the
		/// performer shrinks away.
		/// </summary>
		public Action OnAbilityDisplayFinished;

		/// <summary>
		/// Set when the cards exist; Show checks it so the grid is not built twice, which would
		/// throw on duplicate dictionary keys.
		/// </summary>
		public bool contentIsGenerated { get; private set; }
		public bool contentIsUpdated { get; private set; }

		#region Serialized Fields
		[SerializeField] private UIGrid abilityContentGrid;
		[SerializeField] private UIAtlas abilityIconAtlas;

		[SerializeField] private GameObject InfoCardPrefab;

		[SerializeField] private float cardScaleSixteenByNine;

		[SerializeField] private int columnLimFourByThree;
		[SerializeField] private int columnLimSixteenByNine;

		[SerializeField] private HabitatController habitatController;

		[SerializeField] private AbilityInfoUI abilityInfoUI;
		[SerializeField] private CharacterInfoUI characterInfoUI;

		#endregion

		private float cardScale;
		private Ability currentlySelectedAbility;
		/// <summary>
		/// Held in a field so the exact delegate subscribed to OnTransformationEnd can be
		/// unsubscribed later; a fresh lambda would not match it.
		/// </summary>
		private System.Action CleanupAfterTransformationHandler; 
		/// <summary>
		/// Lets selection highlighting find the card for an ability key; filled only by
		/// GenerateAbilitiesTabContent.
		/// </summary>
		private System.Collections.Generic.Dictionary<Abilities, InfoCard> AbilityInfoCardsByID = new System.Collections.Generic.Dictionary<Abilities, InfoCard>();

		void Awake()
		{
			// The card scale always comes from the 16:9 value; only the column count below depends
			// on the aspect.
			cardScale = cardScaleSixteenByNine;

			// 1.7 lies between 4:3 (about 1.33) and 16:9 (about 1.78), so narrower screens get the
			// 4:3 column limit.
			if (Camera.main.aspect < 1.7f)
			{
				this.abilityContentGrid.maxPerLine = columnLimFourByThree;
			}
			else
			{
				this.abilityContentGrid.maxPerLine = columnLimSixteenByNine;
			}

			this.abilityInfoUI.OnDisplayAbilitybuttonPressed += this.PerformAbilityDisplay;
		}

		private void PerformAbilityDisplay()
		{
			// Does nothing until Show or a card click has set a selection.
			if (currentlySelectedAbility != null)
			{
                var ability = AbilityResource.AbilityDatabase[currentlySelectedAbility.AbilityKey];
				var abilityTransformationView = MainSceneUIManager.Instance.GetView(ViewNames.NewSkillView) as SkillTransformationView;
			 
				// Clones the model CharacterInfoUI last spawned, so a character must have been
				// shown first; the clone starts 10 units along the camera's forward axis.
				var performer = GameObject.Instantiate(this.characterInfoUI.SpawnedCharacter, Camera.main.transform.position + Camera.main.transform.forward*10f, Quaternion.identity);
				// Movement components are stripped so the clone stays a static display model.
				WolfSpawner.Instance.DestroyWolfMovementComponents(performer.GetComponent<WolfBody>());
			    // Facing is set first, so the -20 degree turn about the vertical axis below is
			    // measured from facing the camera.
			    performer.transform.forward = -Camera.main.transform.forward;
			    performer.transform.localScale = Vector3.one*2f;
				performer.transform.Rotate(Vector3.up*-20f);
			    performer.transform.position += Vector3.down*2f;

				abilityTransformationView.SetUp(performer, ViewNames.Main, Camera.main, false);
				abilityTransformationView.abilityToDisplay = ability;
                // Captures this performer so cleanup destroys the right clone; the field is
                // replaced on each display.
                this.CleanupAfterTransformationHandler = () => CleanupAfterTransformation(performer);
				abilityTransformationView.OnTransformationEnd += this.CleanupAfterTransformationHandler;

				if (OnPerformAbilityDisplay != null)
					OnPerformAbilityDisplay();
				
			    MainSceneUIManager.Instance.ChangeView(ViewNames.NewSkillView, false);
			}
		}

		private void CleanupAfterTransformation(GameObject performer)
		{
			var abilityTransformationView = MainSceneUIManager.Instance.GetView(ViewNames.NewSkillView) as SkillTransformationView;
			// Unsubscribes first so a later transformation does not run this cleanup again.
			abilityTransformationView.OnTransformationEnd -= this.CleanupAfterTransformationHandler;
			this.CleanupAfterTransformationHandler = null;

			if (OnAbilityDisplayFinished != null)
				OnAbilityDisplayFinished();

			var deathPrefab = ParticleManager.Instance.GetParticleEffectPrefab(ParticleEffects.PlayerDeath);
			var deathEffect = GameObject.Instantiate(deathPrefab, performer.transform.position, deathPrefab.transform.rotation);
			// The effect and the performer both get render queue 9000, so they draw after objects
			// with lower queues.
			deathEffect.ChangeRenderQueue(9000, true);
			performer.ChangeRenderQueue(9000, true);

			// Scales to zero over 0.2 seconds; Destroy runs only in the completion callback, so
			// the model vanishes after shrinking.
			var shrinkTween = performer.transform.DOScale(0f, 0.2f);
			shrinkTween.onComplete += () =>
			{
				GameObject.Destroy(performer);
			};
		}

		public void Show()
		{
			if (!this.contentIsGenerated)
				this.GenerateAbilitiesTabContent();

			if (this.currentlySelectedAbility == null)
			{
				this.currentlySelectedAbility = AbilityResource.AbilityDatabase[Abilities.ClawAttack];
			}

			// The 0.25 second delay defers the highlight and panel display; the card dictionary is
			// already filled because generation above ran synchronously.
			this.PerformActionAfterDelay(() =>
			{
				this.DisplayAbilityCardContent(this.currentlySelectedAbility);
				this.ToggleCardSelection(AbilityInfoCardsByID[this.currentlySelectedAbility.AbilityKey], true);
			}, 0.25f);
		}

		private void GenerateAbilitiesTabContent()
		{
			foreach (var ability in AbilityResource.AbilityDatabase.Values)
			{
				// Local copy so each card's click lambda captures its own ability.
				Ability sameAbility = ability;
				var abilityCardObj = Instantiate(this.InfoCardPrefab, this.abilityContentGrid.transform);
				abilityCardObj.transform.localScale = Vector3.one * cardScale;
				var abilityCard = abilityCardObj.GetComponent<InfoCard>();
				abilityCard.OnClicked += () => { DisplayAbilityCardContent(sameAbility); };

				this.SetAbilityCardValues(abilityCard, ability);
				// Add throws on a duplicate key, so this method must run only once per instance.
				AbilityInfoCardsByID.Add(ability.AbilityKey, abilityCard);

			}
			this.contentIsGenerated = true;
			this.contentIsUpdated = true;
			this.abilityContentGrid.repositionNow = true;
		}

		private void DisplayAbilityCardContent(Ability ability)
		{
			// Clears the old card's highlight first; both lookups require generated cards, or the
			// dictionary throws KeyNotFoundException.
			if (this.currentlySelectedAbility != null)
				AbilityInfoCardsByID[this.currentlySelectedAbility.AbilityKey].ToggleSelectedSprite(false);

			this.currentlySelectedAbility = ability;
			abilityInfoUI.ShowAbility(ability);
			AbilityInfoCardsByID[ability.AbilityKey].ToggleSelectedSprite(true);
	
		}

		private void SetAbilityCardValues(InfoCard abilityCard, Ability ability)
		{
			int numCharsWithAbility = OversightModel.instance.abilityCardBank.GetNumberOfAbilityCards(ability.AbilityKey);

			// The card is grey unless the bank holds at least one card for the ability; ClawAttack
			// is never greyed. For example, a count of 0 for FireRay greys its card and shows "0".
			if(numCharsWithAbility > 0 || ability.AbilityKey == Abilities.ClawAttack)
				abilityCard.ToggleGreyForeground(false);
			else
				abilityCard.ToggleGreyForeground(true);

			// ClawAttack's bottom label stays blank instead of showing a count.
			if(ability.AbilityKey != Abilities.ClawAttack)
				abilityCard.SetBottomLabelText(numCharsWithAbility.ToString());
			else
				abilityCard.SetBottomLabelText(string.Empty);

			abilityCard.ChangeNameLabel(ability.Name);
			abilityCard.ToggleRarityLabel(false);
			abilityCard.ChangeIconAtlas(abilityIconAtlas);
			abilityCard.ChangeIcon(ability.spriteName);
			abilityCard.ToggleSelectedSprite(false);
		}

		/// <summary>
		/// Refreshes counts and greying on existing cards; calling this before generation throws,
		/// because the lookup is empty.
		/// </summary>
		public void UpdateAbilityInfoCards()
		{
			foreach (var ability in AbilityResource.AbilityDatabase.Values)
			{
				this.SetAbilityCardValues(AbilityInfoCardsByID[ability.AbilityKey], ability);
			}
		}

		private void ToggleCardSelection(InfoCard card, bool toggle)
		{
			card.ToggleSelectedSprite(toggle);
		}

		public void HideDisplayInfoContent()
		{
			this.abilityInfoUI.Hide();
		}
	}
}
