/*
 * Plays cutscenes in the main scene and checks their timeline tracks: dialogue lines, including
 * holding at a line's end, characters spawned from the character table, movement clips and
 * animation clips. Play loads the scene and hands the scene's CutsceneController a cutscene built
 * from a timeline, its conversations and its characters. Track builds a timeline with one track
 * whose clips are set up through callbacks on each clip's template behaviour. Line and Controller
 * look their objects up again on every read, so they show the scene at that moment, and Line is
 * null once the dialogue label is gone.
 */
using System;
using CalvaLio.Dialogue;
using CalvaLio.Host;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Playables;
using UnityEngine.Timeline;
using Xunit;
using Chars = CalvaLio.CutsceneCharacterData.AllCharacters;

namespace CalvaLio.Tests
{
    public class CutsceneTests : EngineTest
    {
        /// <summary>
        /// Expected text of the two river lines in English, the language EngineTest sets before
        /// each test.
        /// </summary>
        private const string River1 = "The river is close. Stay behind me.";
        private const string River2 = "Quiet now, there is a rabbit ahead.";

        private static CutsceneController Controller => UnityEngine.Object.FindObjectOfType<CutsceneController>();

        /// <summary>
        /// The ?. makes this null when no Line object exists, which the tests treat as no dialogue
        /// showing.
        /// </summary>
        private static string Line => GameObject.Find("Line")?.GetComponent<UILabel>().text;

        /// <summary>Loads the main scene and plays a cutscene of the timeline, the conversations and the characters.</summary>
        private static void Play(TimelineAsset timeline, Conversation[] dialogue, params Chars[] characters)
        {
            LoadMainScene();
            Controller.PlayCutscene(Scenes.NewCutscene(timeline, dialogue, characters));
        }

        /// <summary>A timeline of one track named name, with a clip of half a second after another for each setup.</summary>
        private static TimelineAsset Track<TTrack, TBehaviour>(string name, params Action<TBehaviour>[] clips) where TTrack : TrackAsset
        {
            var timeline = ScriptableObject.CreateInstance<TimelineAsset>();
            TTrack track = timeline.CreateTrack<TTrack>(name);
            // Clip i starts at 0.5 * i and lasts 0.5 s, so three clips cover 0 to 0.5, 0.5 to 1
            // and 1 to 1.5 s.
            for (int i = 0; i < clips.Length; i++)
            {
                PlayableAsset asset = Scenes.AddClip(track, 0.5 * i, 0.5).asset;
                // Reads the clip asset's public "template" field by reflection, casts it to
                // TBehaviour and lets the callback change it; an asset type without that field
                // makes GetField return null and this line throw.
                clips[i]((TBehaviour)asset.GetType().GetField("template").GetValue(asset));
            }
            return timeline;
        }

        [Fact]
        public void TheStoryBoardPlaysItsCutsceneLineByLineWaitingAtALinesEndUntilThePlayerGoesOn()
        {
            LoadMainScene();
            int started = 0;
            UnityEngine.Object.FindObjectOfType<StoryBoardState>().StoryboardStarted += () => started++;
            // EnterState is sent twice, but StoryboardStarted fires once, so a second entry while
            // the storyboard runs does not restart it.
            Commands.Run("send StoryBoard EnterState");
            Commands.Run("send StoryBoard EnterState");
            Assert.Equal(1, started);
            GameObject midnight = GameObject.Find("Midnight");
            Assert.True(UnityEngine.Object.FindObjectOfType<AreaUnlockData>().areaAccessibilitiesByArea[EnvironmentArea.Bulls]);

            // At 0.5 s the first line shows and Midnight heads for (0, 0, 26). By 4.5 s she sits,
            // and the cutscene pauses at the line's end until DialogueNext is clicked.
            Engine.Run(0.5f);
            Assert.Equal(River1, Line);
            Assert.Equal("Midnight", GameObject.Find("Speaker").GetComponent<UILabel>().text);
            Assert.Equal(new Vector3(0f, 0f, 26f), midnight.GetComponent<NavMeshAgent>().destination);
            Assert.False(midnight.GetComponent<Animator>().GetBool("sit"));
            Engine.Run(4f);
            Assert.True(midnight.GetComponent<Animator>().GetBool("sit"));
            Assert.True(Controller.cutscenePaused);
            Assert.Equal(River1, Line);
            Commands.Run("click DialogueNext");
            Assert.False(Controller.cutscenePaused);
            Engine.Run(0.5f);
            Assert.Equal(River2, Line);
            // Two seconds after the second line, the cutscene is over, the line is gone and its
            // characters have been destroyed; a later EnterState starts a second run.
            Engine.Run(2f);
            Assert.Null(Line);
            Assert.True(midnight == null && GameObject.Find("Cutscene Rabbit(Clone)") == null);
            Commands.Run("send StoryBoard EnterState");
            Assert.Equal(2, started);
        }

        [Fact]
        public void ALineMovesOnAfterItsAutoSkipTimeAndOnlyALineStillShowingHoldsTheCutsceneAtItsEnd()
        {
            var twoLines = new Conversation { lines = new[] { Scenes.Speech("char_midnight", "Cutscene_river1").lines[0], Scenes.Speech("char_midnight", "Cutscene_river2").lines[0] } };
            // Clip 0 (0 to 0.5 s) plays twoLines. It is unskippable, so no skip button shows, and
            // its first line moves on after 0.3 s. Clip 1 (0.5 to 1 s) keeps the defaults and
            // plays the one-line conversation.
            Play(Track<DialogueTrack, DialogueBehaviour>("Dialogue", b => { b.Unskippable = true; b.AutoSkipTimes = new[] { 0.3f }; }, b => { }),
                new[] { twoLines, Scenes.Speech("char_midnight", "Cutscene_river1") });
            bool finished = false;
            Controller.CutsceneFinished += () => finished = true;
            Engine.Run(0.1f);
            Assert.Equal(River1, Line);
            Assert.Null(GameObject.Find("DialogueSkip"));
            Engine.Run(0.3f);
            Assert.Equal(River2, Line);
            // At 0.9 s the second line is still showing after clip 0 has ended, so the cutscene is
            // held there.
            Engine.Run(0.5f);
            Assert.True(Controller.cutscenePaused);
            Assert.Equal(River2, Line);

            Commands.Run("click DialogueNext");
            Engine.Run(0.1f);
            Assert.Equal(River1, Line);
            Assert.NotNull(GameObject.Find("DialogueSkip"));
            // Clip 1's line is closed before the clip ends, so nothing holds the cutscene at its
            // end and it finishes without pausing.
            Commands.Run("click DialogueNext");
            Engine.Run(0.5f);
            Assert.False(Controller.cutscenePaused);
            Assert.True(finished);
        }

        [Fact]
        public void TheTablesCharactersSpawnAsWolvesOfTheirLevelAndPersonalityAnimalsOrPreyAndGoWithTheCutscene()
        {
            // AutoSkipAtEnd keeps the one line from holding the cutscene, so the spawned
            // characters live only for the half-second clip.
            Play(Track<DialogueTrack, DialogueBehaviour>("Dialogue", b => b.AutoSkipAtEnd = true), new[] { Scenes.Speech("char_midnight", "Cutscene_river1") },
                Chars.OBSIDIAN, Chars.ANTLERCUB, Chars.BULL, Chars.RABBIT);
            GameObject obsidian = GameObject.Find("Obsidian"), cub = GameObject.Find("AntlerWolf");
            GameObject bull = GameObject.Find("Cutscene Bull(Clone)"), rabbit = GameObject.Find("Cutscene Rabbit(Clone)");
            // Spawn positions come from each character's table entry.
            Assert.Equal(new Vector3(0f, 0f, 20f), obsidian.transform.position);
            Assert.Equal(new Vector3(9f, 0f, 20f), rabbit.transform.position);
            // Obsidian is full size and the cub is half size; the Animator's personality integer
            // carries each wolf's personality.
            Assert.Equal(1f, obsidian.transform.localScale.x);
            Assert.Equal(0.5f, cub.transform.localScale.x);
            Assert.Equal((int)Personality.Alpha, obsidian.GetComponent<Animator>().GetInteger("personality"));
            Assert.Equal((int)Personality.Beta, cub.GetComponent<Animator>().GetInteger("personality"));
            Assert.NotNull(bull);
            // At 0.6 s the single clip has ended and all four spawned objects are destroyed, which
            // Unity's overloaded == reports as null.
            Engine.Run(0.6f);
            Assert.True(obsidian == null && cub == null && bull == null && rabbit == null);
        }

        [Fact]
        public void EachMovementClipWarpsTurnsOrMovesItsBoundCharacterOnceAtItsStart()
        {
            // Clips in order: warp to (5, 3, 5) at 90 degrees (0 to 0.5 s), face back (0.5 to 1
            // s), run to (5, 0, 15) (1 to 1.5 s).
            Play(Track<AutomaticMovementTrack, AutomaticMovementBehaviour>("OBSIDIAN",
                b => { b.warpTo = true; b.destination = new Vector3(5f, 3f, 5f); b.rotation = 90f; },
                b => { b.faceDir = true; b.dirToFace = Vector3.back; },
                b => { b.moveSpeed = MovementSpeed.Run; b.destination = new Vector3(5f, 0f, 15f); }), new Conversation[0], Chars.OBSIDIAN);
            Transform wolf = GameObject.Find("Obsidian").transform;
            Engine.Run(0.25f);
            // No ground under it: the destination keeps its authored height.
            Assert.Equal(new Vector3(5f, 3f, 5f), wolf.position);
            Assert.Equal(90f, wolf.eulerAngles.y, 3);
            // At 0.75 s the second clip has turned the wolf to face Vector3.back, which is a yaw
            // of 180 degrees.
            Engine.Run(0.5f);
            Assert.Equal(180f, wolf.eulerAngles.y, 3);
            // At 1.1 s the third clip has started: the agent heads for the destination at the Run
            // speed, 10.
            Engine.Run(0.35f);
            NavMeshAgent agent = wolf.GetComponent<NavMeshAgent>();
            Assert.Equal(new Vector3(5f, 0f, 15f), agent.destination);
            Assert.Equal(10f, agent.speed);
            // A move ordered after the clip started is not overwritten 0.2 s later, so the clip
            // sets the destination once, not on every frame.
            wolf.GetComponent<AnimalMovement>().MoveToPosition(Vector3.zero);
            Engine.Run(0.2f);
            Assert.Equal(Vector3.zero, agent.destination);
        }

        [Fact]
        public void EachAnimationClipSetsItsParameterPersonalityOrVelocityOnceAtItsStart()
        {
            // Clips in order: set sit true with Omega personality, fire the howl trigger with
            // velocities 1 and 2, set the float speed to 0.5.
            Play(Track<IndependentAnimationTrack, IndependentAnimationBehaviour>("OBSIDIAN",
                b => { b.setParamater = true; b.paramName = "sit"; b.setBoolToTrue = true; b.adjustPersonality = true; b.personality = Personality.Omega; },
                b => { b.setParamater = true; b.paramName = "howl"; b.paramType = IndependentAnimationBehaviour.ParamType.TRIGGER; b.updateVelocity = true; b.xVelocity = 1f; b.zVelocity = 2f; },
                b => { b.setParamater = true; b.paramName = "speed"; b.paramType = IndependentAnimationBehaviour.ParamType.FLOAT; b.floatValue = 0.5f; }),
                new Conversation[0], Chars.OBSIDIAN);
            Animator animator = GameObject.Find("Obsidian").GetComponent<Animator>();
            Engine.Run(0.1f);
            Assert.True(animator.GetBool("sit"));
            Assert.Equal((int)Personality.Omega, animator.GetInteger("personality"));
            // Clearing sit by hand and seeing it stay false at 0.7 s shows the first clip does not
            // apply again after its start.
            animator.SetBool("sit", false);
            Engine.Run(0.6f);
            Assert.False(animator.GetBool("sit"));
            Assert.True(animator.GetBool("howl"));
            Assert.True(animator.GetFloat("velx") == 1f && animator.GetFloat("velz") == 2f);
            // At 1.2 s the third clip has set the float parameter.
            Engine.Run(0.5f);
            Assert.Equal(0.5f, animator.GetFloat("speed"));
        }
    }
}
