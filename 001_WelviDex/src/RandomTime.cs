/*
 * State machine behaviour whose state-machine entry hook takes no action.
 */
using UnityEngine;

public class RandomTime : StateMachineBehaviour
{
    public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
    {
    }
}
