using System;
using UnityEngine;

namespace CalvaLio
{
    /// <summary>
    /// The home of the player's wolves: a wolf the game gives the player joins here (OnWolfAdded,
    /// with the wolf's data id), then settles in while the add-wolf timer runs.
    /// </summary>
    public class HabitatController : MonoBehaviour
    {
        public static HabitatController Instance;

        public event EventHandler<IntIdEventArgs> OnWolfAdded;
        public event EventHandler OnAddWolfTimerFinished;

        #region Serialized Fields
        [SerializeField] private float addWolfSeconds = 5f;
        #endregion

        private void Awake()
        {
            Instance = this;
        }

        public void AddWolf(int charDataID, Personality personality)
        {
            CharacterManager.Instance.AddCharacter(charDataID, personality);
            if (OnWolfAdded != null)
            {
                OnWolfAdded(this, new IntIdEventArgs(charDataID));
            }
            this.PerformActionAfterDelay(AddWolfTimerFinished, addWolfSeconds);
        }

        public int GetNumOwnedWolves()
        {
            return CharacterManager.Instance.GetAllCharacters().Count;
        }

        private void AddWolfTimerFinished()
        {
            if (OnAddWolfTimerFinished != null)
            {
                OnAddWolfTimerFinished(this, EventArgs.Empty);
            }
        }
    }
}
