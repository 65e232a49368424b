/*
 * Empty track mixer: each clip's behaviour acts on its own, unblended.
 */
using UnityEngine;
using UnityEngine.Playables;

namespace CalvaLio
{
    public class AutomaticMovementMixerBehaviour : PlayableBehaviour
    {
    }
}
