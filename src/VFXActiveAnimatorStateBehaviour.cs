/*
 * Animator state hook that relays state enter and exit as argument-free events to subscribers.
 */
using Sigtrap.Relays;
using UnityEngine;

public class VFXActiveAnimatorStateBehaviour : StateMachineBehaviour
{
	public Relay StateEnter = new Relay();
	public Relay StateExit = new Relay();

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		StateEnter.Dispatch();
	}

	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		StateExit.Dispatch();
	}
}
