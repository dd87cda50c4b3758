/*
 * An objective completed once through Complete; repeated calls are ignored and OnUncompleted is
 * never raised.
 */
using System;
using UnityEngine;

public class VoidRealmDoorObjective : MonoBehaviour, IPuzzleObjective {

	private bool completed;
	
	#region IPuzzleObjective

	public bool IsCompleted() {
		return this.completed;
	}

	public void Complete() {
		// This guard makes OnCompleted fire at most once per instance.
		if (this.completed) {
			return;
		}
		this.completed = true;
		this.RaiseOnCompleted(this);
	}

	public event Action<IPuzzleObjective> OnCompleted;

	protected virtual void RaiseOnCompleted(IPuzzleObjective obj) {
		if (OnCompleted != null) {
			OnCompleted(obj);
		}
	}

	public event Action<IPuzzleObjective> OnUncompleted;

	protected virtual void RaiseOnUncompleted(IPuzzleObjective obj) {
		if (OnUncompleted != null) {
			OnUncompleted(obj);
		}
	}

	#endregion
}
