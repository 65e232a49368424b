using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

namespace CalvaLio.Dialogue
{
    /// <summary>
    /// Plays a cutscene: spawns its characters at the spawn points (in order) and its objects,
    /// hides and shows its objects, unlocks its areas, binds each track of its timeline (the
    /// dialogue track to this controller, any other to the component of the character named like
    /// the track) and plays it. Its dialogue track shows the conversations through the DialogueUI;
    /// the characters go when the timeline ends.
    /// </summary>
    public class CutsceneController : MonoBehaviour
    {
        #region Serialized Fields
        [SerializeField] private PlayableDirector director;
        [SerializeField] private DialogueUI dialogueUI;
        [SerializeField] private WolfSpawner wolfSpawner;
        [SerializeField] private SerializableDictionary<AnimalType, GameObject> animalPrefabs = new SerializableDictionary<AnimalType, GameObject>();
        [SerializeField] private SerializableDictionary<PreyType, GameObject> preyPrefabs = new SerializableDictionary<PreyType, GameObject>();
        [SerializeField] private Transform[] characterSpawnPoints;
        [SerializeField] private AreaUnlockController areaUnlockController;
        #endregion

        public event Action CutsceneFinished;

        /// <summary>
        /// True from the end of a line's clip that waits for the player until the player has gone
        /// through the line.
        /// </summary>
        public bool cutscenePaused { get; private set; }

        private Cutscene cutscene;
        private readonly Dictionary<string, GameObject> actors = new Dictionary<string, GameObject>();
        private int shownDialogue = -1;

        public void PlayCutscene(Cutscene cutscene)
        {
            this.cutscene = cutscene;
            for (int i = 0; i < cutscene.cutsceneCharacters.Length; i++)
            {
                CharacterInformation info = CutsceneCharacterData.Characters[(int)cutscene.cutsceneCharacters[i]];
                actors[cutscene.cutsceneCharacters[i].ToString()] = SpawnCharacter(info, characterSpawnPoints[i]);
            }
            foreach (ObjectToSpawn toSpawn in cutscene.objectsToSpawn)
            {
                Instantiate(toSpawn.prefab, toSpawn.position, Quaternion.Euler(toSpawn.eulerAngles));
            }
            foreach (GameObject toHide in cutscene.objectsToHide)
            {
                toHide.SetActive(false);
            }
            foreach (GameObject toShow in cutscene.objectsToShow)
            {
                toShow.SetActive(true);
            }
            foreach (EnvironmentArea area in cutscene.areasToUnlock)
            {
                areaUnlockController.UnlockArea(area);
            }

            foreach (TrackAsset track in cutscene.cutsceneTimeline.GetOutputTracks())
            {
                Type bindingType = ((TrackBindingTypeAttribute)Attribute.GetCustomAttribute(track.GetType(), typeof(TrackBindingTypeAttribute))).type;
                GameObject bound = bindingType == typeof(CutsceneController) ? gameObject : actors.TryGetValue(track.name, out GameObject actor) ? actor : null;
                director.SetGenericBinding(track, bound == null ? null : bound.GetComponent(bindingType));
            }
            dialogueUI.ConversationFinished += ConversationFinished;
            director.stopped += CutsceneStopped;
            director.Play(cutscene.cutsceneTimeline);
        }

        /// <summary>
        /// Starts conversation index; while it shows, line n moves on by itself after
        /// autoSkipTimes[n] seconds (the lines past the array's end wait for the player).
        /// </summary>
        public void ShowDialogue(int index, bool unskippable, float[] autoSkipTimes)
        {
            shownDialogue = index;
            dialogueUI.StartConversation(cutscene.CutsceneDialogue[index], unskippable);
            if (autoSkipTimes != null)
            {
                StartCoroutine(AutoSkip(index, autoSkipTimes));
            }
        }

        public void HideDialogue(int index)
        {
            if (shownDialogue == index)
            {
                shownDialogue = -1;
                dialogueUI.Hide();
            }
        }

        /// <summary>
        /// Holds the cutscene until the player has gone through conversation index; nothing to
        /// wait for when it is over already.
        /// </summary>
        public void PauseCutscene(int index)
        {
            if (shownDialogue == index)
            {
                cutscenePaused = true;
                director.Pause();
            }
        }

        private IEnumerator AutoSkip(int index, float[] autoSkipTimes)
        {
            int line = -1;
            float lineShownAt = 0f;
            while (shownDialogue == index)
            {
                if (dialogueUI.LineIndex != line)
                {
                    line = dialogueUI.LineIndex;
                    lineShownAt = Time.time;
                }
                else if (line < autoSkipTimes.Length && Time.time - lineShownAt >= autoSkipTimes[line])
                {
                    dialogueUI.NextLine();
                }
                yield return null;
            }
        }

        private void ConversationFinished(object sender, EventArgs args)
        {
            shownDialogue = -1;
            if (cutscenePaused)
            {
                cutscenePaused = false;
                director.Resume();
            }
        }

        private void CutsceneStopped(PlayableDirector stoppedDirector)
        {
            director.stopped -= CutsceneStopped;
            dialogueUI.ConversationFinished -= ConversationFinished;
            foreach (GameObject actor in actors.Values)
            {
                Destroy(actor);
            }
            actors.Clear();
            if (CutsceneFinished != null)
            {
                CutsceneFinished();
            }
        }

        private GameObject SpawnCharacter(CharacterInformation info, Transform spawnPoint)
        {
            GameObject actor;
            if (info.charType == CharacterType.WOLF)
            {
                actor = wolfSpawner.SpawnDisplayWolf(info, null, spawnPoint.position, spawnPoint.rotation).gameObject;
            }
            else if (info.charType == CharacterType.ANIMAL)
            {
                actor = Instantiate(animalPrefabs[info.animalType], spawnPoint.position, spawnPoint.rotation);
            }
            else
            {
                actor = Instantiate(preyPrefabs[info.preyType], spawnPoint.position, spawnPoint.rotation);
            }
            if (info.dialogueIdentity != null)
            {
                actor.name = info.dialogueIdentity.name;
            }
            return actor;
        }
    }
}
