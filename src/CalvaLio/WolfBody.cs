using UnityEngine;

namespace CalvaLio
{
    /// <summary>
    /// A wolf's body; its personality shows in the stance its animator plays.
    /// </summary>
    [RequireComponent(typeof(Animator))]
    public class WolfBody : MonoBehaviour
    {
        public void UpdatePersonality(Personality personality)
        {
            GetComponent<Animator>().SetInteger("personality", (int)personality);
        }
    }
}
