using System;
using UnityEngine;

namespace CalvaLio
{
    /// <summary>
    /// Shows a wolf performing an ability: when the view shows, the performer plays the ability's
    /// trigger; when its animator is back to idle, the view changes to the return view and raises
    /// OnTransformationEnd.
    /// </summary>
    public class SkillTransformationView : UIView
    {
        public Ability abilityToDisplay;
        public Action OnTransformationEnd;

        private GameObject performer;
        private ViewNames returnView;

        /// <summary>
        /// The performer is turned to face the camera when asked; otherwise it is shown as placed.
        /// </summary>
        public void SetUp(GameObject performer, ViewNames returnView, Camera camera, bool turnToCamera)
        {
            this.performer = performer;
            this.returnView = returnView;
            if (turnToCamera)
            {
                performer.transform.LookAt(camera.transform);
            }
        }

        protected override void ShowChildren()
        {
            base.ShowChildren();
            Animator animator = performer.GetComponent<Animator>();
            animator.GetBehaviour<BattleIdleEnteredSMB>().BattleStateEntered += OnPerformerIdle;
            animator.SetTrigger(abilityToDisplay.attackTrigger);
        }

        private void OnPerformerIdle(object sender, EventArgs args)
        {
            ((BattleIdleEnteredSMB)sender).BattleStateEntered -= OnPerformerIdle;
            MainSceneUIManager.Instance.ChangeView(returnView, false);
            if (OnTransformationEnd != null)
            {
                OnTransformationEnd();
            }
        }
    }
}
