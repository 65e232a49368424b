/*
 * On the first frame its clip is processed, this applies one-shot changes to the Animator bound to
 * the track. The changes are an optional bool, trigger or float parameter, an optional personality
 * update on the WolfBody of the same GameObject, and optional velx and velz float values. Each
 * change is switched on by its own flag, and later frames do nothing.
 */
using System;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;

namespace CalvaLio.Dialogue
{
    [Serializable]
    public class IndependentAnimationBehaviour : PlayableBehaviour
    {
        [Header("Personality")]
        public bool adjustPersonality;
        public Personality personality;

        [Header("Parameter")]
        public bool setParamater;
        public string paramName;
        public ParamType paramType;
        /// <summary>
        /// Used only when paramType is BOOL; floatValue is used only for FLOAT, and TRIGGER needs
        /// only paramName.
        /// </summary>
        public bool setBoolToTrue;
        public float floatValue;

        [Header("Velocity")]
        public bool updateVelocity;
        public float xVelocity, zVelocity;

        private Animator animator;

        // Common fields
        Text m_TrackBinding;
        bool m_FirstFrameHappened;

        public enum ParamType
        {
            BOOL,
            TRIGGER,
            FLOAT
        }

        public override void ProcessFrame(Playable playable, FrameData info, object playerData)
        {
            if (!m_FirstFrameHappened)
            {
                m_FirstFrameHappened = true;

                // The track binds an Animator; with no binding nothing changes.
                animator = playerData as Animator;
                if(animator != null)
                {
                    if (setParamater)
                    {
                        if (paramType == ParamType.BOOL)
                            animator.SetBool(paramName, setBoolToTrue);
                        else if (paramType == ParamType.TRIGGER)
                            animator.SetTrigger(paramName);
                        else if (paramType == ParamType.FLOAT)
                            animator.SetFloat(paramName, floatValue);
                    }
                    // Requires a WolfBody on the Animator's GameObject, because the result of
                    // GetComponent is used directly.
                    if(adjustPersonality)
                        animator.GetComponent<WolfBody>().UpdatePersonality(personality);

                    // Runs after the parameter step, so a FLOAT parameter named velx or velz is
                    // overwritten by these values.
                    if (updateVelocity)
                    {
                        animator.SetFloat("velx", xVelocity);
                        animator.SetFloat("velz", zVelocity);
                    }
                }
            }
        }
    }
}
