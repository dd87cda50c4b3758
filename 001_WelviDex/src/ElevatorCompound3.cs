/*
 * Drives one elevator from three triggers: a main one that toggles it, and two that force it low
 * or high. Start wires all three itself rather than calling the base Start. It then enables only
 * the force trigger that leads away from the current stop. When an elevation ends, OnEndElevation
 * re-enables the main trigger and switches which force trigger is available, based on the mode
 * just reached.
 */
using UnityEngine;

public class ElevatorCompound3 : ElevatorCompound
{
    [SerializeField]
    private Trigger forceLowTrigger;

    [SerializeField]
    private Trigger forceHighTrigger;

    [SerializeField]
    private Trigger mainTrigger;

    /// <summary>
    /// Replaces the base lookup, so the main trigger is the one OnEndElevation re-enables.
    /// </summary>
    protected override Trigger Trigger
    {
        get
        {
            return this.mainTrigger;
        }
    }

    protected override void Start()
    {
        // True when starting at the high stop, which makes force-low the available trigger and
        // force-high unavailable.
        var istart = this.elevator.CurrentMode == Elevator.Mode.High;

        if (this.forceLowTrigger != null)
        {
            this.forceLowTrigger.OnInteract.AddListener(this.OnInteract);
            this.forceLowTrigger.OnTrigger.AddListener(this.ForceLow);
            if (istart)
            {
                this.forceLowTrigger.MakeAvailable();
            }
            else
            {
                this.forceLowTrigger.MakeUnavailable();
            }
        }

        if (this.forceHighTrigger != null)
        {
            this.forceHighTrigger.OnInteract.AddListener(this.OnInteract);
            this.forceHighTrigger.OnTrigger.AddListener(this.ForceHigh);
            if (istart)
            {
                this.forceHighTrigger.MakeUnavailable();
            }
            else
            {
                this.forceHighTrigger.MakeAvailable();
            }
        }

        if (this.mainTrigger != null)
        {
            this.mainTrigger.OnInteract.AddListener(this.OnInteract);
            this.mainTrigger.OnTrigger.AddListener(this.OnTrigger);
        }

        // Subscribed once here, alongside any handler the base OnTrigger adds each time the main
        // trigger fires.
        this.elevator.OnEndElevation += this.OnEndElevation;
    }

    /// <summary>
    /// Goes through Elevate(Mode), which does nothing if the elevator is already low.
    /// </summary>
    private void ForceLow(TriggerEventArgs args)
    {
        if (this.elevator == null)
        {
            return;
        }

        this.elevator.Elevate(Elevator.Mode.Low);
    }

    private void ForceHigh(TriggerEventArgs args)
    {
        if (this.elevator == null)
        {
            return;
        }

        this.elevator.Elevate(Elevator.Mode.High);
    }

    private void OnEndElevation(ElevatorEventArgs args)
    {
        this.Trigger.MakeAvailable();
        this.Trigger.SetReady(true);

        // CurrentMode in the end event already equals the stop reached, so High here means the
        // elevator now rests high.
        if (args.CurrentMode == Elevator.Mode.High)
        {
            if (this.forceLowTrigger != null)
            {
                this.forceLowTrigger.MakeAvailable();
                this.forceLowTrigger.SetReady(true);
            }

            if (this.forceHighTrigger != null)
            {
                this.forceHighTrigger.MakeUnavailable();
            }
        }
        else if (args.CurrentMode == Elevator.Mode.Low)
        {
            if (this.forceLowTrigger != null)
            {
                this.forceLowTrigger.MakeUnavailable();
            }

            if (this.forceHighTrigger != null)
            {
                this.forceHighTrigger.MakeAvailable();
                this.forceHighTrigger.SetReady(true);
            }
        }
    }
}
