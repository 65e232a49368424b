using System.Linq;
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
            return UnityEngine.Object.FindObjectsOfType<AnimalPrey>()
                .Where(p => p.name == kind + "(Clone)" && (float.IsNaN(routeX) || p.transform.position.x == routeX)).ToArray();
        }

        [Fact]
        public void UnlockedAreasFillTheirRoutesAndALockedOneIsEmptied()
        {
            AreaPreyActivityController controller = LoadScene();
            PlayerXpBank xpBank = OversightModel.instance.PlayerXpBank;
            xpBank.AddXP(DifficultyCurves.PlayerXpForLevel[Area.areaLevelReqsByArea[EnvironmentArea.Bulls]]);
            Assert.Empty(Live("Bull"));

            controller.TogglePreyActivity(true);
            Assert.Single(Live("Rabbit", -30f));
            Assert.Single(Live("Rabbit", 0f));
            Assert.Single(Live("Bull", 30f));
            Assert.Single(Live("Sheep", 40f));

            xpBank.AddXP(-xpBank.XP);
            Engine.Frame();
            Assert.Empty(Live("Bull"));
            Assert.Empty(Live("Sheep"));
            Assert.Equal(2, Live("Rabbit").Length);

            xpBank.AddXP(DifficultyCurves.PlayerXpForLevel[Area.areaLevelReqsByArea[EnvironmentArea.Bulls]]);
            Assert.Single(Live("Bull"));
            Assert.Single(Live("Sheep"));
        }

        [Fact]
        public void PreyIdlesPatrolsAndFleesAwayFromTheNearWolfThenEscapesAndItsRouteRespawns()
        {
            LoadScene().TogglePreyActivity(true);
            AnimalPrey calm = Live("Rabbit", -30f).Single();
            AnimalPrey rabbit = Live("Rabbit", 0f).Single();

            RunUntil(() => rabbit.CurrentPreyState == State.FLEEING, 3f);
            Assert.Equal("!", rabbit.GetComponentInChildren<UILabel>().text);
            Assert.Null(rabbit.GetComponentInChildren<PreyOverlay>());

            RunUntil(() => rabbit.CurrentPreyState == State.ESCAPED, 10f);
            Assert.InRange(rabbit.transform.position.z, -10f, -9f);
            Engine.Run(4f);
            Assert.True(rabbit == null);
            Engine.Run(6.1f);
            Assert.Single(Live("Rabbit", 0f));
            Assert.Same(calm, Live("Rabbit", -30f).Single());

            RunUntil(() => calm.CurrentPreyState == State.PATROLLING, 4f);
            RunUntil(() => calm.CurrentPreyState == State.IDLE, 4f);
            Assert.InRange(RunUntil(() => calm.CurrentPreyState == State.PATROLLING, 4f), 1f, 3.05f);
        }

        [Fact]
        public void AHuntedPreyKilledBeforeItEscapesSinksIsRemovedAndRespawnsOnlyWhileActivityIsOn()
        {
            AreaPreyActivityController controller = LoadScene();
            controller.TogglePreyActivity(true);
            AnimalPrey rabbit = Live("Rabbit", -30f).Single();

            rabbit.StartRunning();
            Engine.Run(0.2f);
            Assert.Equal(State.HUNTED, rabbit.CurrentPreyState);
            Assert.Null(rabbit.GetComponentInChildren<PreyOverlay>());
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
            controller.TogglePreyActivity(false);
            Engine.Frame();
            Assert.Empty(Live("Rabbit"));
            Engine.Run(11f);
            Assert.Empty(Live("Rabbit"));
        }
    }
}
