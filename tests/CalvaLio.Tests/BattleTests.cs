/*
 * Plays battles through the main scene and checks their rules: who wins and what is cleared
 * afterwards, turn timing within a team, how support abilities pick targets, the enemy AI delay
 * and pause, and what happens to a selection when its caster dies. Each test calls LoadBattleScene
 * first. It fills the arena and controller fields and hooks the player selection handler so that
 * every finished selection is appended to selections in order. Input goes through Commands
 * ("click", "send"), and game time moves with Engine.Run or Frames.
 */
using System.Collections.Generic;
using System.Linq;
using CalvaLio.Host;
using UnityEngine;
using Xunit;

namespace CalvaLio.Tests
{
    public class BattleTests : EngineTest
    {
        private BattleArenaResource arena;
        private TurnBasedBattleController controller;
        /// <summary>
        /// Filled only by the handler LoadBattleScene adds; index 0 is the first selection the
        /// player finished.
        /// </summary>
        private readonly List<ActionParams> selections = new List<ActionParams>();

        private OversightModel LoadBattleScene()
        {
            LoadMainScene();
            arena = Object.FindObjectOfType<BattleArenaResource>();
            controller = Object.FindObjectOfType<TurnBasedBattleController>();
            Object.FindObjectOfType<PlayerActionSelectionHandler>().SelectionFinished += selections.Add;
            return Object.FindObjectOfType<OversightModel>();
        }

        /// <summary>
        /// Looks the wolf up by its scene object name, "Player" followed by the index.
        /// </summary>
        private BattleEntityController Wolf(int index) => GameObject.Find("Player" + index).GetComponent<BattleEntityController>();

        [Fact]
        public void BattlePlayedThroughTheSceneEndsWithAWinnerAndTheLosersGone()
        {
            LoadBattleScene();
            int winner = -1;
            // winner stays -1 until BattleCompleted reports the winning team, and Fight's loop
            // stops on that change.
            controller.BattleCompleted += team => winner = team;
            void Fight()
            {
                // At most 200 half-second steps, so 100 s of game time, ending early once a winner
                // is set; on each step where the ability button is shown, the player attacks the
                // first entity of team 1.
                for (int i = 0; i < 200 && winner < 0; i++)
                {
                    Engine.Run(0.5f);
                    if (GameObject.Find("Ability1") != null)
                    {
                        Commands.Run("click Ability1");
                        Commands.Run("click " + arena.BattleEntityTeams[1].battleEntities[0].name);
                    }
                }
                // One more second lets the end-of-battle cleanup finish before the asserts look at
                // the scene.
                Engine.Run(1f);
            }
            Commands.Run("send Model StartBattle Bull");
            Fight();

            Assert.Equal(0, winner);
            // After the battle both teams' lists are empty, and no enemy object or overlay is left
            // behind.
            Assert.Empty(arena.BattleEntityTeams[1].battleEntities);
            Assert.Null(GameObject.Find("Enemy0") ?? GameObject.Find("Enemy1") ?? GameObject.Find("Enemy2"));
            Assert.Empty(Object.FindObjectsOfType<BattleEntityOverlay>());
            Assert.Empty(arena.BattleEntityTeams[0].battleEntities);

            // The next battle fights fresh animals with a wolf at full health, through to its end.
            winner = -1;
            // Counts PlayerTurnReady from this battle on; exactly one must have fired by the time
            // the first ability button shows.
            int turnsReady = 0;
            controller.PlayerTurnReady += () => turnsReady++;
            Commands.Run("send Model StartBattle Jaguar");
            // All three enemies start at 35 health and the wolf is back to full, so the second
            // battle gets fresh fighters rather than leftovers.
            Assert.Equal(3, arena.BattleEntityTeams[1].battleEntities.Count(e => e.CurrentHealth == 35f));
            Assert.Equal(Wolf(0).TotalHealth, Wolf(0).CurrentHealth);
            RunUntil(() => Shown("Ability1"));
            Assert.Equal(1, turnsReady);
            Fight();
            Assert.NotEqual(-1, winner);
        }

        [Fact]
        public void TeamTimesRoundRobinAndKeepsTheTimedFighterWhenOneDies()
        {
            OversightModel model = LoadBattleScene();
            // Adds three more characters for the toggle sequence below to pick from.
            for (int i = 0; i < 3; i++)
            {
                CharacterManager.Instance.AddCharacter(0, Personality.Alpha);
            }
            // Wolf 1 leaves and wolf 4 takes its spawn point 0, last in the team's list.
            foreach (int id in new[] { 1, 2, 3, 1, 4 })
            {
                model.ToggleBattleWolf(id);
            }
            BattleEntityTeam team = arena.BattleEntityTeams[0];
            // Snapshot of the team order taken before any death, so removing dead wolves from the
            // live list cannot change the expected sequence.
            BattleEntityController[] wolves = team.battleEntities.ToArray();
            var ready = new List<BattleEntityController>();
            team.EntityTurnReady += ready.Add;

            // Each 3.1 s run lets one fighter's timer finish. A wolf is killed right after its
            // turn comes, and the team must go on timing the next fighter in list order without
            // skipping or repeating one, so ready ends up equal to the snapshot.
            team.StartEntityTiming();
            Engine.Run(3.1f);
            wolves[0].TakeDamage(1000f);
            Engine.Run(3.1f);
            team.StartNextEntityTimer();
            wolves[1].TakeDamage(1000f);
            Engine.Run(3.1f);

            Assert.Equal(wolves, ready);
        }

        [Fact]
        public void HealAndShieldGoToTheOwnFightersWithMostHealthLost()
        {
            OversightModel model = LoadBattleScene();
            CharacterManager.Instance.AddCharacter(0, Personality.Omega);
            CharacterManager.Instance.AddCharacter(0, Personality.Beta).AbilitySet = new AbilitySet(new[] { Abilities.Shield }, 1);
            foreach (int id in new[] { 2, 3, 1 })
            {
                model.ToggleBattleWolf(id);
            }
            // Lost health is 30 for the healer, 5 for the shielder and 40 for the third, which
            // ranks third first, then the healer, with the shielder last.
            BattleEntityController healer = Wolf(0), shielder = Wolf(1), third = Wolf(2);
            healer.TakeDamage(30f);
            shielder.TakeDamage(5f);
            third.TakeDamage(40f);
            // Pausing the AI keeps the enemy from acting and changing anyone's health while the
            // abilities are checked.
            controller.ToggleAIActionPause(true);
            model.StartBattle(AnimalType.Bull);

            Engine.Run(3.1f);
            // The healer's turn comes first and Ability2 heals; six seconds on, the shielder's
            // turn comes and Ability1 shields.
            Commands.Run("click Ability2");
            Engine.Run(6f);
            Commands.Run("click Ability1");

            // The heal goes to the single wolf with the most health lost (third, 40). The shield
            // goes to the two with the most lost (third and healer), leaving out the shielder, who
            // lost only 5.
            Assert.Equal(new[] { third }, selections[0].targets);
            Assert.True(third.CurrentHealth > 60f);
            // Sorted by spawnPointIndex because the order of the shield's targets is not part of
            // the rule.
            Assert.Equal(new[] { healer, third }, selections[1].targets.OrderBy(t => t.spawnPointIndex));
            // Three seconds let the shield ability land before the Shielded flags are read.
            Engine.Run(3f);
            Assert.True(healer.Shielded && third.Shielded && !shielder.Shielded);
        }

        [Fact]
        public void EnemyActsAfterTheAIDelayUnlessPaused()
        {
            OversightModel model = LoadBattleScene();
            var prepared = new List<ActionParams>();
            Object.FindObjectOfType<BattleAI>().ActionParamsPrepared += prepared.Add;
            model.StartBattle(AnimalType.Bull);

            // 4.9 s is just short of the AI delay, so nothing has been prepared yet.
            Engine.Run(4.9f);
            Assert.Empty(prepared);
            // While paused, the delay running out still prepares nothing; one frame after
            // unpausing, exactly one action is prepared.
            controller.ToggleAIActionPause(true);
            Engine.Run(1f);
            Assert.Empty(prepared);
            controller.ToggleAIActionPause(false);
            Frames(1);

            // The first enemy acts, aiming at the first wolf.
            Assert.Equal("Enemy0", prepared.Single().caster.name);
            Assert.Equal(new[] { Wolf(0) }, prepared[0].targets);
            // Three seconds let the attack play out and hit.
            Engine.Run(3f);
            Assert.True(Wolf(0).CurrentHealth < 100f);
        }

        [Fact]
        public void KilledCastersSelectionIsAbortedAndTheNextTurnChoosesOnce()
        {
            OversightModel model = LoadBattleScene();
            CharacterManager.Instance.AddCharacter(0, Personality.Omega);
            model.ToggleBattleWolf(1);
            model.ToggleBattleWolf(2);
            controller.ToggleAIActionPause(true);
            model.StartBattle(AnimalType.Bull);
            // After 3.1 s the first wolf's turn has come and its ability buttons are shown.
            Engine.Run(3.1f);
            Assert.NotNull(GameObject.Find("Ability0"));

            // Killing the wolf whose selection is open must abort that selection, so its buttons
            // are gone one frame later.
            Wolf(0).TakeDamage(1000f);
            Frames(1);
            Assert.Null(GameObject.Find("Ability0"));

            // On the next wolf's turn a single click finishes exactly one selection and turns off
            // camera interaction, so the aborted selection left nothing that could complete a
            // second time.
            Engine.Run(3.1f);
            Commands.Run("click Ability2");
            Assert.Single(selections);
            Assert.False(arena.battleCamera.enableInteraction);
        }
    }
}
