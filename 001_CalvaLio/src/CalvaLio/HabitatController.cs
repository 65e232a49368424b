using UnityEngine;

namespace CalvaLio
{
    /// <summary>
    /// The wolves' habitat (the type only: the info popup names it, the facebook issue gives it
    /// its members).
    /// </summary>
    public class HabitatController : MonoBehaviour
    {
    }
}
