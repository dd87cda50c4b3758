/*
 * An objective backed by a PipedValve. Complete marks the valve opened and raises OnCompleted. It
 * then fades the valve material's emission from its current _EmissionColor to valve.Color over
 * valve.FadeTime.
 */
using System;
using UnityEngine;

public class ValveObjective : MonoBehaviour, IPuzzleObjective {
 
	[SerializeField] private PipedValve valve;

	#region IPuzzleObjective

	public event Action<IPuzzleObjective> OnCompleted;
	public event Action<IPuzzleObjective> OnUncompleted;
    public void Complete()
    {
        // Opened is set before raising, so IsCompleted, which reads valve.Opened, returns true
        // inside handlers. Repeated calls raise OnCompleted again.
        valve.Opened = true;
        RaiseOnCompleted(this);
        Color origColor = valve.Material.GetColor("_EmissionColor");
        StartCoroutine(valve.Material.FadeMaterialEmission(origColor, valve.Color, valve.FadeTime));
    }
    public bool IsCompleted() {
		return this.valve.Opened;
	}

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

	#endregion

}
