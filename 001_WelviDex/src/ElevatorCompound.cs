/*
 * Links a Trigger on the same object to an elevator. Interacting disables the trigger; triggering
 * moves the elevator and re-enables the trigger once the elevation ends.
 */
using System;
using UnityEngine;

[Serializable]
public class ElevatorCompound : MonoBehaviour
{
    [SerializeField]
    protected Elevator elevator;

    private Trigger trigger;

    /// <summary>
    /// Looked up lazily with GetComponent and cached; subclasses override it to return a different
    /// trigger.
    /// </summary>
    protected virtual Trigger Trigger
    {
        get
        {
            if (this.trigger == null)
            {
                this.trigger = this.GetComponent<Trigger>();
            }

            return this.trigger;
        }
    }

    protected virtual void Start()
    {
        this.Trigger.OnInteract.AddListener(this.OnInteract);
        this.Trigger.OnTrigger.AddListener(this.OnTrigger);
    }

    protected virtual void OnInteract(TriggerEventArgs args)
    {
        args.Trigger.MakeUnavailable();
        args.Trigger.SetReady(false);
    }

    protected virtual void OnTrigger(TriggerEventArgs args)
    {
        this.elevator.Elevate();
        this.elevator.OnEndElevation += e =>
        {
            args.Trigger.MakeAvailable();
            args.Trigger.SetReady(true);
        };
    }
}
