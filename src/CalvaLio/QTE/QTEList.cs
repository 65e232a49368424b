using UnityEngine;

namespace CalvaLio.QTE
{
    /// <summary>
    /// The quick-time events of a hunt, carried by each prey; no code reads them yet.
    /// </summary>
    public class QTEList : ScriptableObject
    {
    }
}
