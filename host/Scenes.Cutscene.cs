using CalvaLio.Dialogue;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

namespace CalvaLio.Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// The story board ("StoryBoard", EnterState plays its cutscene) and the cutscene
        /// controller with its director, the conversation popup, the cutscene wolves (a half-size
        /// cub prefab and the grown wolf's), a bull and a rabbit prefab, and four spawn points
        /// along z = 20. The cutscene: Midnight and a rabbit; Midnight walks ahead for its first
        /// second, then its animator's "sit" is set; a line from 0.5 s to 2.5 s that waits for the
        /// player, a line from 3 s to 5 s that just goes; it opens the Bulls area.
        /// </summary>
        private static void BuildCutscene()
        {
            WolfSpawner wolfSpawner = Object.FindObjectOfType<WolfSpawner>();
            GameObject cub = CreateCutscenePrefab("Wolf Cub", typeof(WolfBody));
            cub.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            wolfSpawner.Set("wolfCubPrefab", cub);
            GameObject controllerObject = Create("Cutscene");
            var spawnPoints = new Transform[4];
            for (int i = 0; i < spawnPoints.Length; i++)
            {
                spawnPoints[i] = Create("Cutscene Spawn " + i, controllerObject.transform).transform;
                spawnPoints[i].position = new Vector3(3f * i, 0f, 20f);
            }
            CutsceneController controller = controllerObject.AddComponent<CutsceneController>()
                .Set("director", controllerObject.AddComponent<PlayableDirector>())
                .Set("dialogueUI", GameObject.Find("Dialogue").GetComponent<DialogueUI>())
                .Set("wolfSpawner", wolfSpawner)
                .Set("animalPrefabs", new SerializableDictionary<AnimalType, GameObject> { { AnimalType.Bull, CreateCutscenePrefab("Cutscene Bull") } })
                .Set("preyPrefabs", new SerializableDictionary<PreyType, GameObject> { { PreyType.Rabbit, CreateCutscenePrefab("Cutscene Rabbit") } })
                .Set("characterSpawnPoints", spawnPoints)
                .Set("areaUnlockController", Object.FindObjectOfType<AreaUnlockController>());

            var timeline = ScriptableObject.CreateInstance<TimelineAsset>();
            DialogueTrack dialogueTrack = timeline.CreateTrack<DialogueTrack>("Dialogue");
            AddClip(dialogueTrack, 0.5, 2.0);
            ((DialogueClip)AddClip(dialogueTrack, 3.0, 2.0).asset).template.AutoSkipAtEnd = true;
            AutomaticMovementBehaviour walk = ((AutomaticMovementClip)AddClip(timeline.CreateTrack<AutomaticMovementTrack>("MIDNIGHT"), 0.0, 1.0).asset).template;
            walk.destination = new Vector3(0f, 0f, 26f);
            IndependentAnimationBehaviour sit = ((IndependentAnimationClip)AddClip(timeline.CreateTrack<IndependentAnimationTrack>("MIDNIGHT"), 1.0, 1.0).asset).template;
            sit.setParamater = true;
            sit.paramName = "sit";
            sit.setBoolToTrue = true;
            string midnight = CutsceneCharacterData.Characters[(int)CutsceneCharacterData.AllCharacters.MIDNIGHT].dialogueIdentity.term;
            Cutscene cutscene = NewCutscene(timeline, new[] { Speech(midnight, "Cutscene_river1"), Speech(midnight, "Cutscene_river2") },
                CutsceneCharacterData.AllCharacters.MIDNIGHT, CutsceneCharacterData.AllCharacters.RABBIT);
            cutscene.areasToUnlock = new[] { EnvironmentArea.Bulls };
            Create<StoryBoardState>("StoryBoard").Set("cutsceneController", controller).Set("cutscene", cutscene);
        }

        /// <summary>A cutscene of the timeline, conversations and characters, with nothing to spawn, hide, show or unlock.</summary>
        public static Cutscene NewCutscene(TimelineAsset timeline, Conversation[] dialogue, params CutsceneCharacterData.AllCharacters[] characters)
        {
            var cutscene = ScriptableObject.CreateInstance<Cutscene>();
            cutscene.cutsceneTimeline = timeline;
            cutscene.CutsceneDialogue = dialogue;
            cutscene.cutsceneCharacters = characters;
            cutscene.objectsToSpawn = new ObjectToSpawn[0];
            cutscene.areasToUnlock = new EnvironmentArea[0];
            cutscene.objectsToHide = cutscene.objectsToShow = new GameObject[0];
            return cutscene;
        }

        /// <summary>A clip on the track from start, lasting duration seconds.</summary>
        public static TimelineClip AddClip(TrackAsset track, double start, double duration)
        {
            TimelineClip clip = track.CreateDefaultClip();
            clip.start = start;
            clip.duration = duration;
            return clip;
        }

        /// <summary>A conversation of one line.</summary>
        public static Conversation Speech(string speakerTerm, string term)
        {
            return new Conversation { lines = new[] { new Conversation.Line { speakerTerm = speakerTerm, term = term } } };
        }

        /// <summary>A character that moves and animates, kept out of the scene.</summary>
        private static GameObject CreateCutscenePrefab(string name, params System.Type[] components)
        {
            GameObject go = Engine.Prefab(name);
            go.AddComponent<AnimalMovement>();
            go.AddComponent<Animator>();
            foreach (System.Type component in components)
            {
                go.AddComponent(component);
            }
            return go;
        }
    }
}
