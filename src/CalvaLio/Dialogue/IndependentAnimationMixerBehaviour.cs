/*
 * Empty track mixer: each clip's behaviour acts on its own, unblended.
 */
using UnityEngine;
using UnityEngine.Playables;

namespace CalvaLio.Dialogue
{
    public class IndependentAnimationMixerBehaviour : PlayableBehaviour
    {
    }
}
