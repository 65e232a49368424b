/*
 * Asset, created from the CalvaLio/Cutscene menu, that bundles a cutscene's timeline, name,
 * dialogue term and conversations. It also lists the characters, spawned objects and unlocked
 * areas, and the objects to hide or show; it holds data only.
 */
using UnityEngine;
using UnityEngine.Timeline;

namespace CalvaLio
{
    [System.Serializable, CreateAssetMenu(menuName = "CalvaLio/Cutscene")]
    public class Cutscene : ScriptableObject
    {
        public TimelineAsset cutsceneTimeline = null;

        public string cutsceneName = null;
        public string DialogueTerm = null;

        public CalvaLio.Dialogue.Conversation[] CutsceneDialogue = null;
        public CutsceneCharacterData.AllCharacters[] cutsceneCharacters = null;

        public ObjectToSpawn[] objectsToSpawn;
        public EnvironmentArea[] areasToUnlock = null;

        public GameObject[] objectsToHide = null;
        public GameObject[] objectsToShow = null;
    }
}
