/*
 * Holds an Animator and trigger name set in the inspector so callers can set or reset that trigger
 * by name.
 */
using System;
using UnityEngine;

[Serializable]
public class AnimatorTrigger
{
    [SerializeField]
    private Animator animator;
    [SerializeField]
    private string triggerName;

    /// <summary>
    /// Returns false and does nothing when the name is empty or no animator is set.
    /// </summary>
    public bool SetTrigger()
    {
        if(string.IsNullOrEmpty(TriggerName) || Animator == null)
        {
            return false;
        }

        Animator.SetTrigger(TriggerName);

        return true;
    }
    public void ResetTrigger()
    {
        if (string.IsNullOrEmpty(TriggerName) || Animator == null)
        {
            return;
        }

        Animator.ResetTrigger(TriggerName);
    }

    public Animator Animator { get { return animator; } }
    public string TriggerName { get { return triggerName; } }
}
