/*
 * Animator state behaviour that hides every renderer under the animator while the state runs and
 * shows them again on exit.
 */
using UnityEngine;

public class HideRenderer : StateMachineBehaviour
{
    private Renderer[] renderers;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        this.renderers = animator.GetComponentsInChildren<Renderer>();
        for (int i = 0; i < this.renderers.Length; i++)
        {
            this.renderers[i].enabled = false;
        }

        base.OnStateEnter(animator, stateInfo, layerIndex);
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // The children are fetched again here, and every one is enabled on exit, including any
        // that were disabled before the state began.
        this.renderers = animator.GetComponentsInChildren<Renderer>();
        for (int i = 0; i < this.renderers.Length; i++)
        {
            this.renderers[i].enabled = true;
        }

        base.OnStateExit(animator, stateInfo, layerIndex);
    }
}
