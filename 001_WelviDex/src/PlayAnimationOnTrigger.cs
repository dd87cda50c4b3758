/*
 * When a collider on a layer in layerMask enters the trigger, plays animName on the assigned
 * Animator and on the legacy Animation, activating their GameObjects first. It can also remove
 * this component afterwards so it fires only once.
 */
using UnityEngine;

public class PlayAnimationOnTrigger : MonoBehaviour {

    public string animName = string.Empty;
    public bool destroyScriptOnPlay;
    public bool reverse;

    public LayerMask layerMask;

    public Animator animator;
    public Animation animation;

    void OnTriggerEnter(Collider other)
    {
        // Tests the collider's layer bit in the mask. For example, layer 8 is bit 256, and the
        // test passes when the mask includes it.
        if ((this.layerMask.value & 1<<other.GetComponent<Collider>().gameObject.layer) > 0)
        {
            if (this.animator != null)
            this.PlayAnimation(this.animator);
            if (this.animation != null)
                this.PlayAnimation(this.animation);
            // Destroy(this) removes only this script; the GameObject and the animations stay.
            if (this.destroyScriptOnPlay)
                Destroy(this);
        }
    }

    void PlayAnimation(Animator animator)
    {
        // The GameObject is activated before Play because an inactive object does not play its
        // animations.
        animator.gameObject.SetActive(true);
        animator.Play(this.animName);
    }

    void PlayAnimation(Animation animation)
    {
        animation.gameObject.SetActive(true);
        if(this.reverse)
        {
            this.ReverseAnimation(animation, this.animName);
        }
        animation.Play(this.animName);
    }

    /// <summary>
    /// Starts the clip at its end with speed -1. The state keeps these values afterwards, so later
    /// plays of the clip also run backwards.
    /// </summary>
    void ReverseAnimation(Animation animation, string animationName)
    {
        animation[animationName].normalizedTime = 1f;
        animation[animationName].speed = -1f;
    }
}
