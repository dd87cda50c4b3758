/*
 * An objective completed by calling Activate. It has no guard, so each call raises OnCompleted
 * again, and nothing here clears activated.
 */
using System;
using DarkTonic.MasterAudio;
using UnityEngine;

public class TombPuzzleObjective : MonoBehaviour, IPuzzleObjective {

	private bool activated;
	
	/// <summary>
	/// Sets the flag before raising, so IsCompleted returns true inside handlers.
	/// </summary>
	public void Activate() {
		this.activated = true;
		this.RaiseOnCompleted(this);
	}
	
	#region IPuzzleObjective

	public bool IsCompleted() {
		return this.activated;
	}

	public event Action<IPuzzleObjective> OnCompleted;

	protected virtual void RaiseOnUncompleted(IPuzzleObjective obj) {
		if (OnUncompleted != null) {
			OnUncompleted(obj);
		}
	}

	protected virtual void RaiseOnCompleted(IPuzzleObjective obj) {
		if (OnCompleted != null) {
			OnCompleted(obj);
		}
	}
	
	public event Action<IPuzzleObjective> OnUncompleted;

	#endregion
}
