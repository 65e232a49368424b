using UnityEngine;

namespace CalvaLio
{
    /// <summary>
    /// Plays an animal's animations that happen on the spot, such as its death.
    /// </summary>
    public class HorseStationaryAnimator : MonoBehaviour
    {
        public void Die()
        {
            GetComponentInChildren<Animator>().SetTrigger("Die");
        }
    }
}
