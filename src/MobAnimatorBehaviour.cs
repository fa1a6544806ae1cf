/*
 * Animator state-machine behaviour that caches the IdleBT parameter hash and overrides the state
 * and state-machine exit callbacks.
 */
using UnityEngine;

public class MobAnimatorBehaviour : StateMachineBehaviour {

	protected int hash = Animator.StringToHash("IdleBT");

	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
	}

	public override void OnStateMachineExit(Animator animator, int stateMachinePathHash) {
		base.OnStateMachineExit(animator, stateMachinePathHash);
	}
}
