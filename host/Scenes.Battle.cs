/*
 * Builds the battle scene in code: a fighter prefab for the wolves and one for each animal, an
 * arena with its camera and two rows of spawn points, the overlay and target-marker prefabs, and
 * the components that run a battle, all on one "Battle" object. The pieces are joined by direct
 * field assignments and chained Set calls. Once all of them exist, the arena resource and the
 * model are given references back to them. BuildBattle looks up "UI Root" and "Model" by name, so
 * both must already exist when it runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CalvaLio.Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// The battle: fighter prefabs (blank models) for the wolves and each animal, the arena with
        /// three spawn points a team and its camera, the controller, selection, AI and execution,
        /// the ability buttons (Ability0..3), the target markers and the fighters' overlays.
        /// Fighters are named Player0..2 and Enemy0..2 by their spawn point.
        /// </summary>
        private static void BuildBattle()
        {
            // The wolves share one prefab, and every AnimalType value except Null gets its own
            // path, such as BattleEntities/Bull.
            BuildFighterPrefab("BattleEntities/Wolf");
            foreach (AnimalType animal in Enum.GetValues(typeof(AnimalType)))
            {
                if (animal != AnimalType.Null)
                {
                    BuildFighterPrefab("BattleEntities/" + animal);
                }
            }

            Transform arena = Create("Battle Arena").transform;
            // The arena sits 100 units along z. The camera and spawn points below are placed in
            // its local space, so they move with it.
            arena.position = new Vector3(0f, 0f, 100f);
            Camera camera = Create<Camera>("Battle Camera", arena);
            camera.transform.localPosition = new Vector3(0f, 10f, -14f);
            // LookAt aims from the current position, so it must come after localPosition is set:
            // the camera at world (0, 10, 86) looks down at the arena centre (0, 0, 100).
            camera.transform.LookAt(arena.position);
            var playerSpawns = new EntitySpawnPoint[3];
            var enemySpawns = new EntitySpawnPoint[3];
            for (int i = 0; i < 3; i++)
            {
                playerSpawns[i] = Create<EntitySpawnPoint>("Player Spawn " + i, arena);
                // x = 4 * (i - 1) gives -4, 0 and 4, so each team stands in a row of three, four
                // units apart, with players at local z -4 and enemies at +4.
                playerSpawns[i].transform.localPosition = new Vector3(4f * (i - 1), 0f, -4f);
                enemySpawns[i] = Create<EntitySpawnPoint>("Enemy Spawn " + i, arena);
                enemySpawns[i].transform.localPosition = new Vector3(4f * (i - 1), 0f, 4f);
                // Enemies are turned 180 degrees about y, so they face the player row across the
                // arena.
                enemySpawns[i].transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
            }

            // GameObject.Find returns null when no active object has this name, and .transform
            // would then throw, so UI Root must be built before this.
            Transform uiRoot = GameObject.Find("UI Root").transform;
            UIOverlayDisplayer displayer = Create<UIOverlayDisplayer>("Battle Overlays", uiRoot).Set("gameCamera", camera);
            // The health overlay prefab follows its target, carries a TweenAlpha and a health
            // label, and starts with its upgrade part inactive.
            GameObject healthOverlay = Engine.Prefab("Battle Entity Overlay");
            healthOverlay.AddComponent<UIWidget>();
            healthOverlay.AddComponent<UIFollowTarget>();
            BattleEntityOverlay overlay = healthOverlay.AddComponent<BattleEntityOverlay>();
            overlay.tweenAlpha = healthOverlay.AddComponent<TweenAlpha>();
            overlay.healthLabel = Create<UILabel>("Health", healthOverlay.transform);
            overlay.upgradeOverlayGO = Create("Upgrade", healthOverlay.transform);
            overlay.upgradeOverlayGO.SetActive(false);
            // The floating damage prefab follows its target, and its message label starts
            // inactive.
            GameObject damageOverlay = Engine.Prefab("Floating Damage");
            damageOverlay.AddComponent<UIFollowTarget>();
            damageOverlay.AddComponent<FloatingDamageOverlay>().messageLabel = Create<UILabel>("Message", damageOverlay.transform);
            damageOverlay.GetComponent<FloatingDamageOverlay>().messageLabel.gameObject.SetActive(false);
            // The target marker prefab draws the sprite named target and follows its target.
            GameObject targetMarker = Engine.Prefab("Target Marker");
            targetMarker.AddComponent<UIFollowTarget>();
            targetMarker.AddComponent<UISprite>().spriteName = "target";

            GameObject battle = Create("Battle");
            // The arena resource lives on the arena object and the BattleCamera on the camera made
            // above, while the controller, handlers and AI all share the Battle object.
            BattleArenaResource arenaResource = arena.gameObject.AddComponent<BattleArenaResource>();
            arenaResource.battleCamera = camera.gameObject.AddComponent<BattleCamera>();
            var controller = battle.AddComponent<TurnBasedBattleController>();
            var execution = battle.AddComponent<ActionExecutionHandler>();
            var selection = battle.AddComponent<PlayerActionSelectionHandler>();
            var ai = battle.AddComponent<BattleAI>();
            var battleSelection = battle.AddComponent<BattleSelectionHandler>().Set("battleArenaResourse", arenaResource);
            // Set returns the object it was called on, so the controller's arena, execution
            // handler, selection handler and AI are given in one chain.
            controller.Set("battleArenaResource", arenaResource).Set("actionExecutionHandler", execution)
                .Set("playerAbilitySelectionHandler", selection).Set("battleAI", ai);

            var buttons = new UIButton[4];
            PlayerAbilitySelectionHandler abilityChoice = Create<PlayerAbilitySelectionHandler>("Ability Selection", uiRoot);
            // Four ability buttons, Ability0 to Ability3, each with a sprite, are created inactive
            // under the ability selection object.
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i] = Create<UIButton>("Ability" + i, abilityChoice.transform);
                buttons[i].gameObject.AddComponent<UISprite>();
                buttons[i].gameObject.SetActive(false);
            }
            abilityChoice.Set("abilityButtons", buttons);
            AbilitySelectionUI targetChoice = Create<AbilitySelectionUI>("Target Selection", uiRoot)
                .Set("overlayDisplayer", displayer).Set("targetMarkerPrefab", targetMarker);
            // Model must already exist, because its OversightModel is handed to the selection
            // handler here and wired back to the battle at the end.
            GameObject model = GameObject.Find("Model");
            selection.Set("oversightModel", model.GetComponent<OversightModel>()).Set("abilitySelectionUI", targetChoice)
                .Set("abilitySelectionHandler", abilityChoice);

            BattleOverlayManager overlays = battle.AddComponent<BattleOverlayManager>();
            overlays.battleUIManager = battle.AddComponent<BattleUIManager>();
            overlays.playerActionSelectionHandler = selection;
            overlays.turnBattleController = controller;
            overlays.actionHandler = execution;
            overlays.overlayDisplayer = displayer;
            // Both overlay lists start empty.
            overlays.enemyOverlayList = new List<BattleEntityOverlay>();
            overlays.playerOverlayList = new List<BattleEntityOverlay>();
            overlays.Set("battleEntityOverlayPrefab", healthOverlay).Set("floatingDamageOverlayPrefab", damageOverlay);
            // The arena resource receives both rows of spawn points and the overlay manager.
            arenaResource.Set("playerSpawnPoints", playerSpawns).Set("enemySpawnPoints", enemySpawns).Set("overlayManager", overlays);

            // The model is wired last, once the battle selection handler, arena resource and
            // controller it refers to all exist.
            model.GetComponent<OversightModel>().Set("battleSelectionHandler", battleSelection).Set("battleArena", arenaResource)
                .Set("battleController", controller);
        }

        /// <summary>A fighter: its animator (attacks last half a second, then back to idle), movement, controller and turn circles.</summary>
        private static void BuildFighterPrefab(string path)
        {
            GameObject fighter = Engine.Prefab(path);
            Animator animator = fighter.AddComponent<Animator>();
            // The animator carries BattleIdleEnteredSMB and, for each of Attack, Special and Howl,
            // a triggered state that lasts 0.5 seconds and then returns to Idle.
            animator.AddBehaviour<BattleIdleEnteredSMB>();
            foreach (string trigger in new[] { "Attack", "Special", "Howl" })
            {
                animator.AddTriggeredState(trigger, 0.5f, "Idle");
            }
            fighter.AddComponent<BattleMovement>();
            GameObject playerCircle = Create("PlayerTurnCircle", fighter.transform);
            GameObject aiCircle = Create("AITurnCircle", fighter.transform);
            // Both turn circles start inactive and are handed to the fighter's
            // BattleEntityController.
            playerCircle.SetActive(false);
            aiCircle.SetActive(false);
            fighter.AddComponent<BattleEntityController>().Set("playerTurnCircle", playerCircle).Set("aiTurnCircle", aiCircle);
        }
    }
}
