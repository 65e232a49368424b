/*
 * Raises BattleStateEntered, with no event arguments, each time the animator enters the state this
 * behaviour sits on.
 */
using System;
using UnityEngine;

public class BattleIdleEnteredSMB : StateMachineBehaviour
{
	public EventHandler BattleStateEntered;

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		base.OnStateEnter(animator, stateInfo, layerIndex);
		if (BattleStateEntered != null)
		{
			BattleStateEntered(this, null);
		}
	}
}
