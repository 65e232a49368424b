/*
 * Exercises prey spawning per environment area and the prey states inside a room. LoadScene
 * creates the room and moves the player's wolf to z = 20, then returns the Prey controller. Live
 * filters live prey clones by name and, when routeX is given, by exact x, which is how the tests
 * tell routes apart. Areas unlock through XP, respawns come with engine time, and hunts start from
 * clicks on prey marks.
 */
using System.Linq;
using CalvaLio.Host;
using UnityEngine;
using Xunit;
using State = CalvaLio.AnimalPrey.PreyState;

namespace CalvaLio.Tests
{
    public class PreyTests : EngineTest
    {
        private static AreaPreyActivityController LoadScene()
        {
            LoadMainScene();
            PhotonNetwork.CreateRoom("Den");
            PlayerSpawner.Instance.PlayerHorse.transform.position = new Vector3(0f, 0f, 20f);
            return GameObject.Find("Prey").GetComponent<AreaPreyActivityController>();
        }

        private static AnimalPrey[] Live(string kind, float routeX = float.NaN)
        {
            // NaN means "any route": NaN never equals a position, so it cannot collide with a real
            // x.
            return UnityEngine.Object.FindObjectsOfType<AnimalPrey>()
                .Where(p => p.name == kind + "(Clone)" && (float.IsNaN(routeX) || p.transform.position.x == routeX)).ToArray();
        }

        [Fact]
        public void UnlockedAreasFillTheirRoutesAndALockedOneIsEmptied()
        {
            LoadScene();
            PlayerXpBank xpBank = OversightModel.instance.PlayerXpBank;
            Assert.Single(Live("Rabbit", -30f));
            Assert.Single(Live("Rabbit", 0f));
            Assert.Empty(Live("Bull"));

            // Adding exactly the XP for the Bulls area's required level unlocks it, filling the
            // bull route at x = 30 and the sheep route at x = 40.
            xpBank.AddXP(DifficultyCurves.PlayerXpForLevel[Area.areaLevelReqsByArea[EnvironmentArea.Bulls]]);
            Assert.Single(Live("Bull", 30f));
            Assert.Single(Live("Sheep", 40f));

            // A bull killed just before its area locks does not come back while it stays locked.
            Live("Bull", 30f).Single().Kill();
            Engine.Frame();
            // Removing all XP locks the area again. The next frame empties its bulls and sheep and
            // leaves three rabbits.
            xpBank.AddXP(-xpBank.XP);
            Engine.Frame();
            Assert.Empty(Live("Bull"));
            Assert.Empty(Live("Sheep"));
            Assert.Equal(3, Live("Rabbit").Length);
            // 11 s covers the respawn waits seen in the other tests, yet no bull returns.
            Engine.Run(11f);
            Assert.Empty(Live("Bull"));
        }

        [Fact]
        public void PreyIdlesPatrolsAndFleesAwayFromTheNearWolfThenEscapesAndItsRouteRespawns()
        {
            LoadScene();
            AnimalPrey calm = Live("Rabbit", -30f).Single();
            AnimalPrey rabbit = Live("Rabbit", 0f).Single();

            // Within 3 s the rabbit on x = 0 reacts to the wolf and flees, showing "!" and no prey
            // mark.
            RunUntil(() => rabbit.CurrentPreyState == State.FLEEING, 3f);
            Assert.Equal("!", rabbit.GetComponentInChildren<UILabel>().text);
            Assert.Null(rabbit.GetComponentInChildren<PreyOverlay>());

            RunUntil(() => rabbit.CurrentPreyState == State.ESCAPED, 10f);
            // It escapes at z between -10 and -9, on the side away from the wolf at z = 20.
            Assert.InRange(rabbit.transform.position.z, -10f, -9f);
            Engine.Run(4f);
            // 4 s after escaping it is destroyed. 6.1 s later its route has a new rabbit, while
            // the calm rabbit is the same object as before.
            Assert.True(rabbit == null);
            Engine.Run(6.1f);
            Assert.Single(Live("Rabbit", 0f));
            Assert.Same(calm, Live("Rabbit", -30f).Single());

            RunUntil(() => calm.CurrentPreyState == State.PATROLLING, 4f);
            RunUntil(() => calm.CurrentPreyState == State.IDLE, 4f);
            // The value RunUntil returns must lie between 1 and 3.05, which bounds the idle pause
            // before patrolling resumes.
            Assert.InRange(RunUntil(() => calm.CurrentPreyState == State.PATROLLING, 4f), 1f, 3.05f);
        }

        [Fact]
        public void AHuntedPreyKilledBeforeItEscapesSinksIsRemovedAndRespawnsOnlyWhileActivityIsOn()
        {
            AreaPreyActivityController controller = LoadScene();
            AnimalPrey rabbit = Live("Rabbit", -30f).Single();

            // StartRunning makes the prey HUNTED within 0.2 s and removes its mark.
            rabbit.StartRunning();
            Engine.Run(0.2f);
            Assert.Equal(State.HUNTED, rabbit.CurrentPreyState);
            Assert.Null(rabbit.GetComponentInChildren<PreyOverlay>());
            // Kill sets the Die animator flag. After 3 s the rabbit is DEAD and below y = 0, after
            // 3 more it is destroyed, and 4.1 s later its route respawns.
            rabbit.Kill();
            Assert.True(rabbit.GetComponent<Animator>().GetBool("Die"));
            Engine.Run(3f);
            Assert.Equal(State.DEAD, rabbit.CurrentPreyState);
            Assert.True(rabbit.transform.position.y < 0f);
            Engine.Run(3f);
            Assert.True(rabbit == null);
            Engine.Run(4.1f);
            AnimalPrey respawned = Live("Rabbit", -30f).Single();

            respawned.Kill();
            // With activity off, the killed rabbit is cleared at the next frame and nothing spawns
            // in the following 11 s.
            controller.TogglePreyActivity(false);
            Engine.Frame();
            Assert.Empty(Live("Rabbit"));
            Engine.Run(11f);
            Assert.Empty(Live("Rabbit"));

            // Turned off and on again while a respawn waits: each route holds one rabbit.
            controller.TogglePreyActivity(true);
            Live("Rabbit", -30f).Single().Kill();
            Engine.Frame();
            controller.TogglePreyActivity(false);
            // Toggling off and on while a respawn is pending must still end with one rabbit on the
            // route, not two.
            controller.TogglePreyActivity(true);
            Engine.Run(11f);
            Assert.Single(Live("Rabbit", -30f));
        }

        [Fact]
        public void AClickOnAPreysMarkStartsAHuntACatchGivesMeatAndAQuestHuntAnEscapeNothing()
        {
            LoadMainScene();
            Commands.Run("join Den");
            QuestModel quests = Object.FindObjectOfType<DailyQuestController>().QuestsModel;
            // Single requires exactly one unclaimed rabbit hunt quest.
            Quest huntRabbit = quests.GetCurrentUnclaimedQuests().Single(q => q is HuntDailyQuest hunt && hunt.AnimalToHunt == PreyType.Rabbit);
            AnimalPrey near = Live("Rabbit", 12f).Single(), far = Live("Rabbit", -30f).Single();

            // The first click hits the near rabbit's mark and starts its hunt.
            Commands.Run("click Prey Overlay(Clone)");
            Assert.Equal(State.HUNTED, near.CurrentPreyState);
            // The mark is gone; the click lands on the far rabbit's mark and starts no second hunt.
            Commands.Run("click Prey Overlay(Clone)");
            Assert.NotEqual(State.HUNTED, far.CurrentPreyState);
            RunUntil(() => near.CurrentPreyState == State.DEAD, 10f);
            // After the catch, Supply_Meat lies within the rabbit's MinMeat..MaxMeat range and the
            // rabbit quest shows progress 1.
            int meat = PlayerPrefs.GetInt("Supply_Meat");
            Assert.InRange(meat, near.MinMeat, near.MaxMeat);
            Assert.Equal(1, huntRabbit.Progress);

            // Hunting the far rabbit until it escapes changes neither meat nor quest progress.
            Commands.Run("click Prey Overlay(Clone)");
            RunUntil(() => far.CurrentPreyState == State.ESCAPED, 10f);
            Assert.Equal(meat, PlayerPrefs.GetInt("Supply_Meat"));
            Assert.Equal(1, huntRabbit.Progress);
        }
    }
}
