using UnityEngine;

namespace CalvaLio
{
    /// <summary>
    /// A wolf's body in the world (the cutscene issue gives it its members).
    /// </summary>
    public class WolfBody : MonoBehaviour
    {
    }
}
