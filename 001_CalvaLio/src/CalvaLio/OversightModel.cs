using System;
using System.Collections;
using UnityEngine;

namespace CalvaLio
{
    /// <summary>
    /// The main scene's model: the player's selected wolf and its transform in the world, the
    /// player's experience, and notices to the player.
    /// </summary>
    public class OversightModel : MonoBehaviour
    {
        private const string SELECTED_WOLF_KEY = "SelectedWolf";

        public static OversightModel instance;

        public EarlyFeedbackAsker earlyFeedbackAsker;
        public AbilityCardBank abilityCardBank = new AbilityCardBank();

        #region Serialized Fields
        [SerializeField] private BattleSelectionHandler battleSelectionHandler;
        [SerializeField] private BattleArenaResource battleArena;
        [SerializeField] private TurnBasedBattleController battleController;
        [SerializeField] private DailyQuestController dailyQuestController;
        #endregion

        private AnimalType battledAnimal;

        public PlayerXpBank PlayerXpBank { get; private set; } = new PlayerXpBank();

        public Transform CurrentWolfTransform { get; private set; }

        /// <summary>
        /// The wolf the player has chosen; the first of the player's wolves until one is chosen.
        /// </summary>
        public CharacterEntity SelectedWolf
        {
            get
            {
                CharacterEntity selected = CharacterManager.Instance.GetCharacter(new CharEntityID(PlayerPrefs.GetInt(SELECTED_WOLF_KEY, 0)));
                return selected ?? CharacterManager.Instance.GetAllCharacters()[0];
            }
            set
            {
                PlayerPrefs.SetInt(SELECTED_WOLF_KEY, value.ID.Value);
            }
        }

        private void Awake()
        {
            instance = this;
        }

        public void SetCurrentWolfTransform(Transform wolfTransform)
        {
            CurrentWolfTransform = wolfTransform;
        }

        public void ShowInfo(string text)
        {
            UIFramework.Instance.ShowInfo(text);
        }

        public void ClearPlayerPrefs()
        {
            PlayerPrefsUtility.ClearPlayerPrefs();
        }

        /// <summary>
        /// Waits a frame, so the asker has read its saved state in its own Start, then asks for
        /// feedback when the asker says it is time.
        /// </summary>
        private IEnumerator Start()
        {
            yield return null;
            earlyFeedbackAsker.FeedbackFinished += FeedbackFinished;
            if (earlyFeedbackAsker.DisplayFeedbackDialog())
            {
                earlyFeedbackAsker.AskForFeedback();
            }
        }

        private void FeedbackFinished(object sender, EventArgs args)
        {
            earlyFeedbackAsker.FeedbackFinished -= FeedbackFinished;
        }

        /// <summary>
        /// Picks one of the player's wolves (by its ID) for the battle, or drops it when picked
        /// already, as its selection panel would.
        /// </summary>
        public void ToggleBattleWolf(int characterID)
        {
            CharacterEntity character = CharacterManager.Instance.GetCharacter(new CharEntityID(characterID));
            bool selected = !battleArena.BattleEntityTeams[0].battleEntities.Exists(entity => entity.BattleEntityData == character);
            battleSelectionHandler.ToggleSelectedEntity(this, new PanelSelectedEventArgs(character, selected));
        }

        /// <summary>
        /// The picked wolves (the selected wolf when none is picked) fight three of the animal.
        /// </summary>
        public void StartBattle(AnimalType animal)
        {
            if (battleArena.BattleEntityTeams[0].cEntities == 0)
            {
                ToggleBattleWolf(SelectedWolf.ID.Value);
            }
            foreach (IBattleEntityData enemy in new BattleTeamEntityData(new AnimalBattleData(animal))._battleEntityDatas)
            {
                battleArena.SpawnBattleEntityToTeam(enemy, 1);
            }
            battledAnimal = animal;
            battleController.BattleCompleted -= OnBattleCompleted;
            battleController.BattleCompleted += OnBattleCompleted;
            battleController.StartBattle();
        }

        private void OnBattleCompleted(int winningTeam)
        {
            Debug.Log("Battle against " + battledAnimal + " won by team " + winningTeam);
            if (winningTeam == 0)
            {
                dailyQuestController.FinishedBattle(battledAnimal);
            }
            foreach (BattleEntityTeam team in battleArena.BattleEntityTeams)
            {
                team.ClearTeam();
            }
        }

        public void ShowHorseLevelQuestInfo()
        {
            ShowInfo(I2.Loc.LocalizationManager.GetTermTranslation("HorseLevelQuestInfo"));
        }
    }
}
