using UnityEngine;

namespace CalvaLio
{
    /// <summary>
    /// Moves an animal or a wolf over the ground (the prey issue gives it its members).
    /// </summary>
    public class AnimalMovement : MonoBehaviour
    {
    }
}
