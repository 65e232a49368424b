/*
 * Mixer for a DialogueTrack that walks the clips in input order. It shows each dialogue when its
 * clip gains weight, and hides the dialogue or pauses the cutscene when that weight falls to zero.
 */
using UnityEngine;
using UnityEngine.Playables;

namespace CalvaLio.Dialogue
{
    public class DialogueMixerBehaviour : PlayableBehaviour
    {
        private bool showingDialogue = false;
        /// <summary>
        /// Index of the next clip to handle. It only increases, so moving the playhead back does
        /// not replay dialogue on this mixer instance.
        /// </summary>
        private int currentDialogue = 0;

        // NOTE: This function is called at runtime and edit time.  Keep that in mind when setting the values of properties.
        public override void ProcessFrame(Playable playable, FrameData info, object playerData)
        {
            CutsceneController controller = playerData as CutsceneController;

            // Without a bound CutsceneController the frame is ignored.
            if (!controller)
                return;

            int inputCount = playable.GetInputCount();
            if (currentDialogue < inputCount)
            {
                // While the cutscene is paused, the index and flag do not change, so the end of a
                // clip is handled only after the cutscene resumes.
                if (controller.cutscenePaused)
                    return;

                if(!showingDialogue)
                {
                    // Weight above zero means the playhead is inside that clip; for example, with
                    // three clips, entering clip 0 calls ShowDialogue(0, ...).
                    if (playable.GetInputWeight(currentDialogue) > 0)
                    {
                        ScriptPlayable<DialogueBehaviour> inputPlayable = (ScriptPlayable<DialogueBehaviour>)playable.GetInput(currentDialogue);
                        DialogueBehaviour input = inputPlayable.GetBehaviour();

                        controller.ShowDialogue(currentDialogue, input.Unskippable, input.AutoSkipTimes);
                        showingDialogue = true;
                    }
                }
                else
                {
                    if (playable.GetInputWeight(currentDialogue) <= 0)
                    {
                        ScriptPlayable<DialogueBehaviour> inputPlayable = (ScriptPlayable<DialogueBehaviour>)playable.GetInput(currentDialogue);
                        DialogueBehaviour input = inputPlayable.GetBehaviour();

                        // When clip 0 ends, this hides dialogue 0 if AutoSkipAtEnd is set and
                        // otherwise pauses the cutscene at dialogue 0; then the mixer moves on to
                        // clip 1.
                        if (input.AutoSkipAtEnd)
                            controller.HideDialogue(currentDialogue);
                        else
                            controller.PauseCutscene(currentDialogue);
                        showingDialogue = false;
                        currentDialogue++;
                    }
                }
            }
        }
    }
}
