using UnityEngine;

namespace CalvaLio
{
    /// <summary>
    /// The mark over a prey the wolf can hunt; it goes once the prey starts running.
    /// </summary>
    public class PreyOverlay : MonoBehaviour
    {
        public void DestroyOverlay(AnimalPrey prey)
        {
            Destroy(gameObject);
        }

        /// <summary>
        /// A tap on the mark starts the hunt of the prey it is over.
        /// </summary>
        private void OnClick()
        {
            OversightModel.instance.StartHunt(transform.parent.GetComponent<AnimalPrey>());
        }
    }
}
