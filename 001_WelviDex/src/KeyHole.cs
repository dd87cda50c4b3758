/*
 * Rotary keyhole objective driven by index-slider events. Each accepted Delta input plays a turn
 * animation and sound. Then, 0.8 s later, ProcessInput shifts a wrapping index. OnCompleted or
 * OnUncompleted is raised only when the index reaches or leaves correctIndex.
 */
using System;
using System.Collections;
using DarkTonic.MasterAudio;
using UnityEngine;

public class KeyHole : MonoBehaviour, IPuzzleObjective {

	[SerializeField] private int correctIndex;
	[SerializeField] private int maxIndex = 3;
	[SerializeField] private Animator animator;
	private bool isCompleted;
	private int currentIndex;

	private float lastInput;

	/// <summary>
	/// Inputs are accepted at most once every 1.1 s, which is longer than the 0.8 s delay in
	/// ProcessInput, so each index change lands before the next input is taken.
	/// </summary>
	private bool ReadyToTakeInput {
		get {
			return Time.time >= this.lastInput + 1.1f;
		}
	}
	public void Input(IndexSliderEventArgs args) {
		if (args.IndexSlider.Output != IndexSlider.OutputMode.Delta || !ReadyToTakeInput) {
			return;
		}
	    this.StartCoroutine(this.ProcessInput(args));
	    if (animator !=null)
	    {
		    // A Value of zero plays no animation but still schedules ProcessInput and resets the
		    // input timer.
		    if (args.Value > 0)
		    {
			    animator.SetTrigger("CW");
			    MasterAudio.PlaySound3DFollowTransformAndForget("sfx_WAV_WestKey_stone&boom", this.gameObject.transform);

			}
		    else if (args.Value < 0)
		    {
			    animator.SetTrigger("CCW");
			    MasterAudio.PlaySound3DFollowTransformAndForget("sfx_WAV_WestKey_stone&boom", this.gameObject.transform);

				}

	    }
		lastInput = Time.time;
	}

	public IEnumerator ProcessInput(IndexSliderEventArgs args)
	{
		yield return new WaitForSeconds(0.8f);
		this.currentIndex = this.currentIndex + args.Value;

		// Wraps to the opposite end rather than taking a modulo: with maxIndex 3, 0 - 1 gives 3
		// and 3 + 1 gives 0, but 3 + 2 also gives 0.
		if (this.currentIndex < 0) {
			this.currentIndex = this.maxIndex;
		}

		if (this.currentIndex > this.maxIndex) {
			this.currentIndex = 0;
		}

		
		
		bool wasCompleted = this.isCompleted;
		this.isCompleted = this.currentIndex == this.correctIndex;
		if (!wasCompleted && this.isCompleted) {
			this.RaiseOnCompleted(this);
		}

		if (wasCompleted && !this.isCompleted) {
			this.RaiseOnUncompleted(this);
		}
	}

	public bool IsCompleted() {
		return this.isCompleted;
	}

	public event Action<IPuzzleObjective> OnCompleted;
	public event Action<IPuzzleObjective> OnUncompleted;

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
}
