/*
 * On entering the state machine, picks a weighted idle entry and writes its idleIndex to the
 * integer animator parameter named by paramater.
 */
using WelviDex.Extensions;
using UnityEngine;

public class RandomIdle : StateMachineBehaviour
{
    [SerializeField] private WeightedIdleIndex[] indices;
    [SerializeField] private string paramater = string.Empty;

    public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
    {
        int index = indices.ChooseWeighted(WeightFunc).idleIndex;
        animator.SetInteger(paramater, index);
    }

    protected int WeightFunc(WeightedIdleIndex weightedIdleIndex)
    {
        return weightedIdleIndex.weight;
    }
}
