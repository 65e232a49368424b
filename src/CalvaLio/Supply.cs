using UnityEngine;

namespace CalvaLio
{
    /// <summary>
    /// One of the player's supplies (gold, gems or meat), saved in the prefs under its currency's
    /// name.
    /// </summary>
    public class Supply : MonoBehaviour
    {
        #region Serialized Fields
        [SerializeField] private CurrencyName currency;
        [SerializeField] private AudioClip gainSound;
        #endregion

        public int Amount
        {
            get { return PlayerPrefs.GetInt(Key, 0); }
        }

        private string Key
        {
            get { return "Supply_" + currency; }
        }

        public void AddSupply(int amount, bool playSound = false)
        {
            PlayerPrefs.SetInt(Key, Amount + amount);
            if (playSound)
            {
                SoundManager.Instance.PlayOnce(gainSound);
            }
        }

        /// <summary>
        /// Takes the amount if there is enough of it; false (and nothing taken) if there is not.
        /// </summary>
        public bool UseSupply(int amount)
        {
            if (Amount < amount)
            {
                return false;
            }
            PlayerPrefs.SetInt(Key, Amount - amount);
            return true;
        }
    }
}
