// Part of the engine stand-in (UnityEngine): StateMachineBehaviour, a script on an animator state or
// state machine that the animator calls as its states are entered, updated and left.
namespace UnityEngine
{
	/// <summary>
	/// A script attached to an animator controller's state (or state machine); the animator calls it
	/// as the state is entered, updated and left.
	/// </summary>
	public abstract class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
		}

		public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
		}

		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
		}

		public virtual void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
		{
		}
	}
}
