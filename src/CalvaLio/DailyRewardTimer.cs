using System;
using UnityEngine;

namespace CalvaLio
{
    /// <summary>
    /// Keeps the time of the next free drop (saved in the prefs, so a restart keeps it); until it
    /// is due the dialog cannot be shown.
    /// </summary>
    public class DailyRewardTimer : MonoBehaviour
    {
        private const string NEXT_DROP_KEY = "NextFreeDrop";

        #region Serialized Fields
        [SerializeField] private UIParent dialog;
        [SerializeField] private float hoursBetweenDrops = 5f;
        #endregion

        private DateTime nextDropTime;

        private void Awake()
        {
            string saved = PlayerPrefs.GetString(NEXT_DROP_KEY, string.Empty);
            nextDropTime = saved.Length == 0 ? DateTime.MinValue : new DateTime(long.Parse(saved));
            dialog.CanShow = TimeProvider.TimeHasPassed(nextDropTime);
        }

        private void Update()
        {
            dialog.CanShow = TimeProvider.TimeHasPassed(nextDropTime);
        }

        public void SetNewDropTime()
        {
            nextDropTime = TimeProvider.Now().AddHours(hoursBetweenDrops);
            PlayerPrefs.SetString(NEXT_DROP_KEY, nextDropTime.Ticks.ToString());
            dialog.CanShow = false;
        }
    }
}
