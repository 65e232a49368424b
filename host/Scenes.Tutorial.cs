using System.Collections.Generic;
using CalvaLio.Data;
using CalvaLio.Dialogue;
using UnityEngine;

namespace CalvaLio.Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// The tutorial: the UI camera, the pointing arrow, the tutorial dialogue with its anchors,
        /// the conversation popup, the skip button, the event holder with `tutorialmainscene` and
        /// its frames (the last starts a battle and waits for the player's ability), and the
        /// controller that decides on start whether it runs.
        /// </summary>
        private static void BuildTutorial()
        {
            Transform uiRoot = GameObject.Find("UI Root").transform;
            OversightModel model = GameObject.Find("Model").GetComponent<OversightModel>();
            Create<Camera>("UICamera", uiRoot);

            PointingArrow arrow = Create<PointingArrow>("Pointing Arrow", uiRoot).Set("throbScale", new Vector3(1.2f, 1.2f, 1f));
            arrow.gameCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
            Create<UISprite>("ArrowSprite", arrow.transform).spriteName = "arrow";
            Create("tailPoint", arrow.transform).transform.localPosition = new Vector3(0f, -0.1f, 0f);

            Transform top = Create("Anchor Top", uiRoot).transform;
            Transform bottom = Create("Anchor Bottom", uiRoot).transform;
            top.localPosition = new Vector3(0f, 0.8f, 0f);
            bottom.localPosition = new Vector3(0f, -0.8f, 0f);
            TutorialDialogue tutorialDialogue = Create<TutorialDialogue>("Tutorial Dialogue", uiRoot);
            tutorialDialogue.Set("titleLabel", Create<DynamicLocalizedUILabel>("TutorialTitle", tutorialDialogue.transform))
                .Set("bodyLabel", Create<DynamicLocalizedUILabel>("TutorialBody", tutorialDialogue.transform))
                .Set("anchors", new[] { top, bottom });

            DialogueUI dialogue = Create<DialogueUI>("Dialogue", uiRoot);
            dialogue.Set("speakerLabel", Create<DynamicLocalizedUILabel>("Speaker", dialogue.transform))
                .Set("lineLabel", Create<DynamicLocalizedUILabel>("Line", dialogue.transform))
                .Set("skipButton", Button("DialogueSkip", dialogue.transform, dialogue, "SkipConversation").gameObject);
            Button("DialogueNext", dialogue.transform, dialogue, "NextLine");

            TutorialEventHolder holder = Create<TutorialEventHolder>("Tutorial Events");
            TutorialEvent tutorial = Create<TutorialEvent>("tutorialmainscene", holder.transform);
            tutorial.eventName = "tutorialmainscene";
            holder.Set("tutorialEvents", new List<TutorialEvent> { tutorial });
            MainSceneEventController controller = Create<MainSceneEventController>("Tutorial");
            UIParent skipParent = Create<UIParent>("Tutorial Skip", uiRoot);
            UIButton skipButton = Button("SkipTutorial", skipParent.transform, controller, "SkipTutorial");
            MainSceneUIManager mainUI = GameObject.Find("Views").GetComponent<MainSceneUIManager>();
            controller.Set("eventHolder", holder)
                .Set("oversightModel", model)
                .Set("mainUI", mainUI)
                .Set("tutorialSkipButton", skipButton.gameObject);
            foreach (Transform popup in new[] { arrow.transform, tutorialDialogue.transform, dialogue.transform })
            {
                HidePanelChildren(popup);
            }

            tutorial.AddFrame("welcome",
                new ToggleUIParentProcess(skipParent, true),
                new ToggleTimeProcess(false, tutorial),
                new ConversationProcess(dialogue, Talk("Tutorial_welcome1", "Tutorial_welcome2")));
            tutorial.AddFrame("likes",
                new ShowPointToUIProcess(arrow, new PointingArrowData { target = GameObject.Find("MyWolfLikes").transform, pointDir = Vector3.up, disFromTarget = 0.2f }),
                new ConversationProcess(dialogue, Talk("Tutorial_likes")),
                new HidePointToUIProcess(arrow, tutorial),
                new ToggleTimeProcess(true, tutorial));
            tutorial.AddFrame("wolf",
                new ToggleButtonProcess(skipButton, false),
                new ShowDialogueProcess(tutorialDialogue, new TutorialDialogueData { titleTerm = "Tutorial_wolf_title", bodyTerm = "Tutorial_wolf_body", anchorIndex = 1 }),
                new ToggleArrowHoverProcess(arrow, new PointingArrowData { target = GameObject.Find("Spawn 0").transform, pointDir = Vector3.down, disFromTarget = 0.2f }, true),
                new ConversationProcess(dialogue, Talk("Tutorial_wolf")),
                new ToggleArrowHoverProcess(arrow, null, false),
                new HideDialogueProcess(tutorialDialogue, tutorial),
                new PerformActionProcess(mainUI.ResetUI));
            PlayerAbilitySelectionHandler abilityChoice = Object.FindObjectOfType<PlayerAbilitySelectionHandler>();
            tutorial.AddFrame("battle",
                new PerformActionProcess(() => model.StartBattle(AnimalType.Bull)),
                new WaitForAbilitySelectionProcess(selected => abilityChoice.AbilitySelected += selected, selected => abilityChoice.AbilitySelected -= selected));
        }

        /// <summary>A conversation of the guide's lines, one term each.</summary>
        private static Conversation Talk(params string[] terms)
        {
            var lines = new Conversation.Line[terms.Length];
            for (int i = 0; i < terms.Length; i++)
            {
                lines[i] = new Conversation.Line { speakerTerm = "Tutorial_guide", term = terms[i] };
            }
            return new Conversation { lines = lines };
        }
    }
}
