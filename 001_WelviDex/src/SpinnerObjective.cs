/*
 * An objective that completes once every listed spinner reports requiredStateType, checked each
 * frame. It latches, so later turns never uncomplete it.
 */
using System;
using UnityEngine;

public class SpinnerObjective : MonoBehaviour, IPuzzleObjective {
	[SerializeField] private Spinner.StateType requiredStateType;
	[SerializeField] private Spinner[] spinners;
	private bool isCompleted;

	private void Update() {
		if (this.isCompleted) {
			return;
		}

		// An empty spinners array passes this loop, so the objective completes on its first
		// Update.
		for (int i = 0; i < this.spinners.Length; i++) {
			if (this.spinners[i].CurrentState != this.requiredStateType) {
				return;
			}
		}

		this.isCompleted = true;
		this.RaiseOnCompleted(this);
	}

	public bool IsCompleted() {
		return this.isCompleted;
	}

	public event Action<IPuzzleObjective> OnCompleted;
	public event Action<IPuzzleObjective> OnUncompleted;
	
	#region EventInvocators
		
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
		
	#endregion
}
