/*
 * Carries the elevator and two modes for OnStartElevation and OnEndElevation, fixed at
 * construction. In the start event, CurrentMode is the stop being left; in the end event, both
 * fields hold the stop reached.
 */
using System;

public class ElevatorEventArgs : EventArgs
{
    private Elevator elevator;
    private Elevator.Mode currentMode;
    private Elevator.Mode targetMode;

    public ElevatorEventArgs(Elevator elevator, Elevator.Mode currentMode, Elevator.Mode targetMode)
    {
        this.elevator = elevator;
        this.currentMode = currentMode;
        this.targetMode = targetMode;
    }

    public Elevator Elevator
    {
        get
        {
            return this.elevator;
        }
    }

    public Elevator.Mode CurrentMode
    {
        get
        {
            return this.currentMode;
        }
    }

    public Elevator.Mode TargetMode
    {
        get
        {
            return this.targetMode;
        }
    }
}
