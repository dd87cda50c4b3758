/*
 * An objective that watches its own yaw every frame. OnCompleted is raised whenever the rotation
 * changes and lands within float tolerance of 270 degrees. OnUncompleted is never raised.
 */
using System;
using DarkTonic.MasterAudio;
using UnityEngine;

public class SewerPuzzleObjective : MonoBehaviour, IPuzzleObjective {

	private float lastRot;
	private bool completed;

	private void Awake() {
		this.lastRot = this.transform.rotation.eulerAngles.y;
	}

	private void Update() {
		float currentRot = this.transform.rotation.eulerAngles.y;
		// Only re-evaluated on frames where the yaw changed. Turning 270 → 0 → 270 raises
		// OnCompleted twice, and turning away clears completed.
		if (currentRot != this.lastRot) {
			// Mathf.Approximately allows only float-level tolerance, so a reading of 269.9 does
			// not count.
			this.completed = Mathf.Approximately(this.transform.rotation.eulerAngles.y, 270) ;
			if (this.completed) {
				this.RaiseOnCompleted(this);
			}
		}
		this.lastRot = currentRot;
	}

	#region IPuzzleObjective

	public bool IsCompleted() {
		return this.completed;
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
