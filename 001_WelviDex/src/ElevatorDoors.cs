/*
 * Keeps a door open while its elevator is in the serialized mode and closed otherwise. It listens
 * to the elevator's start and end events and checks the current mode once at start, but only when
 * both references are set.
 */
using UnityEngine;
using UnityEngine.Assertions;

public class ElevatorDoors : MonoBehaviour
{
	[SerializeField]
	private Door doors;

	[SerializeField]
	private Elevator elevator;

	[SerializeField]
	private Elevator.Mode mode;

	public void Start()
	{
		if (doors != null && elevator != null)
		{
			elevator.OnStartElevation += OnStartElevation;
			elevator.OnEndElevation += OnEndElevation;

			EvaluateState(elevator.CurrentMode);
		}
	}

	private void OnDestroy()
	{
		if (doors != null && elevator != null)
		{
			elevator.OnStartElevation -= OnStartElevation;
			elevator.OnEndElevation -= OnEndElevation;
		}
	}

	private void OnStartElevation(ElevatorEventArgs args)
	{
		// When the elevator departs, open doors close unless the target mode is this one, while
		// closed doors wait for arrival.
		if (doors.IsOpen)
		{
			EvaluateState(args.TargetMode);
		}
	}

	private void OnEndElevation(ElevatorEventArgs args)
	{
		EvaluateState(args.CurrentMode);
	}

	private void EvaluateState(Elevator.Mode comparisonMode)
	{
		if (comparisonMode == mode)
		{
			if (!doors.IsOpen)
			{
				doors.Open();
			}
		}
		else
		{
			if (doors.IsOpen)
			{
				doors.Close();
			}
		}
	}
}
