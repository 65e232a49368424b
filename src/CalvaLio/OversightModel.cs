using System;
using System.Collections;
using UnityEngine;

namespace CalvaLio
{
    /// <summary>
    /// The main scene's model: the player's selected wolf and its transform in the world, the
    /// player's experience, battles and hunts, and notices to the player.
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
        [SerializeField] private AreaPreyActivityController preyActivityController;
        #endregion

        private AnimalType battledAnimal;
        private AnimalPrey huntedPrey;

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
        /// Turns prey activity on; waits a frame, so the asker has read its saved state in its own
        /// Start, then asks for feedback when the asker says it is time.
        /// </summary>
        private IEnumerator Start()
        {
            preyActivityController.TogglePreyActivity(true);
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

        /// <summary>
        /// The prey runs and the player's wolf runs after it; one hunt at a time.
        /// </summary>
        public void StartHunt(AnimalPrey prey)
        {
            if (huntedPrey != null)
            {
                return;
            }
            AnimalMovement wolf = CurrentWolfTransform.GetComponent<AnimalMovement>();
            huntedPrey = prey;
            prey.StartRunning();
            wolf.SetTopSpeed(MovementSpeed.Run);
            StartCoroutine(ChasePrey(prey, wolf));
        }

        /// <summary>
        /// The wolf heads for the prey until it comes within the prey's kill displacement, when the
        /// prey dies and gives its meat and a hunt to the day's quests, or until the prey has
        /// escaped.
        /// </summary>
        private IEnumerator ChasePrey(AnimalPrey prey, AnimalMovement wolf)
        {
            Vector3 aim = prey.transform.position;
            wolf.MoveToPosition(aim);
            while (prey != null && (prey.CurrentPreyState == AnimalPrey.PreyState.HUNTED || prey.CurrentPreyState == AnimalPrey.PreyState.APPROACHING_ESCAPE))
            {
                if (Vector3.Distance(wolf.transform.position, prey.transform.position) <= prey.killDisplacement)
                {
                    prey.Kill();
                    SupplyContainer.Instance.Meat.AddSupply(UnityEngine.Random.Range(prey.MinMeat, prey.MaxMeat + 1));
                    dailyQuestController.FinishedHunt(prey.preyType);
                }
                else
                {
                    if (Vector3.Distance(aim, prey.transform.position) > prey.killDisplacement)
                    {
                        aim = prey.transform.position;
                        wolf.MoveToPosition(aim);
                    }
                    yield return null;
                }
            }
            wolf.StopMoving();
            huntedPrey = null;
        }

        public void ShowHorseLevelQuestInfo()
        {
            ShowInfo(I2.Loc.LocalizationManager.GetTermTranslation("HorseLevelQuestInfo"));
        }
    }
}
