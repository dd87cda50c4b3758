using System;
using UnityEngine;

/// <summary>
/// Puzzle objective that completes once when Activate is called and never reports uncompletion on
/// its own.
/// </summary>
public class TreeRoomPuzzleObjective : MonoBehaviour, IPuzzleObjective
{
    bool activated;

    public void Activate()
    {
        // The flag is set before raising the event so handlers that query IsCompleted already see
        // true.
        this.activated = true;
        this.RaiseOnCompleted(this);
    }

    public bool IsCompleted() {
		return this.activated;
	}

	/// <summary>
	/// interface to work with uncompletion and completion of the objective
	/// </summary>
	public event Action<IPuzzleObjective> OnCompleted;

	public event Action<IPuzzleObjective> OnUncompleted;

	/// <summary>
	/// we continue the event chain or start it at this point
	/// </summary>
	/// <param name="obj"></param>
	protected virtual void RaiseOnUncompleted(IPuzzleObjective obj)
	{
		// Copying the delegate to a local first means a handler unsubscribing between the null
		// check and the call cannot cause a null invocation.
		var handler = OnUncompleted;
		if (handler != null) handler(obj);
	}

	/// <summary>
	/// we continue the event chain or start it at this point
	/// </summary>
	/// <param name="obj"></param>
	protected virtual void RaiseOnCompleted(IPuzzleObjective obj)
	{
		// Calling Activate again raises OnCompleted again; nothing here stops repeats.
		var handler = OnCompleted;
		if (handler != null) handler(obj);
	}

}
