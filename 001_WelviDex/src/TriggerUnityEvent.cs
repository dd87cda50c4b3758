/*
 * Defines the UnityEvent type for triggers and its argument, which carries the Trigger and an
 * action time. The one-argument constructor leaves the time at zero, and the two-argument
 * constructor chains to it before setting the time.
 */
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class TriggerUnityEvent : UnityEvent<TriggerEventArgs> { }

[System.Serializable]
public class TriggerEventArgs
{
    [SerializeField]
    private readonly Trigger trigger;
    public Trigger Trigger { get { return trigger; } }

    [SerializeField]
    private readonly float actionTime;
    public float ActionTime { get { return actionTime; } }


    public TriggerEventArgs(Trigger trigger)
    {
        this.trigger = trigger;
    }

    public TriggerEventArgs(Trigger trigger, float actionTime) : this(trigger)
    {
        this.actionTime = actionTime;
    }
}
