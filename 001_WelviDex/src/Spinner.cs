/*
 * Four-position dial. Each state pairs a yaw angle with a StateType, and the material for the
 * current state glows. Rotate maps the sign of the slider input to RotateRight or RotateLeft. Each
 * turn plays a sound, then runs one chained coroutine: it sets isRotating, fades the old glow out,
 * slerps the rotation, fades the new glow in, and only then updates CurrentState and clears
 * isRotating. isRotating blocks new turns, so CurrentState lags currentIndex until a turn
 * finishes.
 */
using System;
using System.Collections;
using DarkTonic.MasterAudio;
using UnityEngine;

public class Spinner : MonoBehaviour {
	/// <summary>
	/// A serialized pair of yaw in degrees and the state type shown at that yaw.
	/// </summary>
	[Serializable]
	private struct State {
		[SerializeField] private float rotation;
		[SerializeField] private StateType type;

		public float Rotation {
			get {
				return this.rotation;
			}
		}

		public StateType Type {
			get {
				return this.type;
			}
		}
	}

	public enum StateType {
		North,
		East,
		West,
		Creator
	}

	[SerializeField] private String soundGroupName;
	[SerializeField] private RendererMaterial nMaterial;
	[SerializeField] private RendererMaterial eMaterial;
	[SerializeField] private RendererMaterial wMaterial;
	[SerializeField] private RendererMaterial cMaterial;
	[SerializeField] private int startStateIndex;
	/// <summary>
	/// Must hold at least four entries, since both turn methods wrap the index into 0..3;
	/// startStateIndex must be a valid index into it.
	/// </summary>
	[SerializeField] private State[] states;
	[SerializeField, ColorUsage(false, true, 0f, 3f, 0.125f, 8f)] private Color glowColor = Color.white;
	[SerializeField] private float glowTime = 0.5f;
	[SerializeField] private float rotationTime = 1f;
	[SerializeField] private AnimationCurve rotationCurve = AnimationCurve.Linear(0, 0, 1, 1);
	private bool isRotating;
	private int currentIndex;

	public StateType CurrentState { get; private set; }

	/// <summary>
	/// Snaps to the start state with no animation: sets the glow directly and sets the yaw only,
	/// because the two-argument Vector3 leaves z at 0.
	/// </summary>
	private void Start() {
		this.currentIndex = this.startStateIndex;
		this.CurrentState = this.states[this.currentIndex].Type;
		this.GetMaterial(this.states[this.currentIndex].Type).SetEmission(this.glowColor);
		this.transform.rotation = Quaternion.Euler(new Vector3(0, this.states[this.currentIndex].Rotation));
	}

	private void SetIsRotating(bool value) {
		this.isRotating = value;
	}

	public void Rotate(IndexSliderEventArgs args) {
		// Negative input turns right, positive turns left, and zero does nothing.
		if (args.Value < 0) {
			this.RotateRight();
		}
		else if (args.Value > 0) {
			this.RotateLeft();
		}
	}

	public void RotateLeft() {
		if (this.isRotating) {
			return;
		}
		MasterAudio.PlaySound(this.soundGroupName);
		int lastIndex = this.currentIndex;
		// Mathf.Repeat wraps downward: index 0 - 1 gives 3.
		this.currentIndex = (int) Mathf.Repeat(this.currentIndex - 1, 4);

		Quaternion startRotation = this.transform.rotation;
		// The left target is the stored yaw of the new state.
		Quaternion endRotation = Quaternion.Euler(0, this.states[this.currentIndex].Rotation, 0);

		Material lastMat = this.GetMaterial(this.states[lastIndex].Type);
		Material currentMat = this.GetMaterial(this.states[this.currentIndex].Type);

		this.StartCoroutine(
			this.Chain(
				Extensions.Action(() => {	this.SetIsRotating(true); } ),
				lastMat.FadeMaterialEmission(Color.clear, this.glowTime),
				this.Rotate(startRotation, endRotation, this.rotationTime),
				currentMat.FadeMaterialEmission(glowColor, this.glowTime),
				Extensions.Action(() => {
					// Set only after the new glow finishes, so SpinnerObjective sees the new state
					// only at the end of the whole chain.
					this.CurrentState = this.states[this.currentIndex].Type;
					this.SetIsRotating(false);
				})
			)
		);
	}

	/// <summary>
	/// Returns the glow material for a state type, or null for a value outside the four named
	/// cases.
	/// </summary>
	private Material GetMaterial(StateType type) {
		switch (type) {
			case StateType.North:
				return this.nMaterial.GetMaterial();
			case StateType.East:
				return this.eMaterial.GetMaterial();
			case StateType.West:
				return this.wMaterial.GetMaterial();
			case StateType.Creator:
				return this.cMaterial.GetMaterial();
			default:
				return null;
		}
	}

	public void RotateRight() {
		if (this.isRotating) {
			return;
		}
		MasterAudio.PlaySound(this.soundGroupName);
		int lastIndex = this.currentIndex;
		this.currentIndex = (int) Mathf.Repeat(this.currentIndex + 1, 4);

		Quaternion startRotation = this.transform.rotation;
		// Right turns add 90 degrees to the current rotation instead of reading the next state's
		// yaw. The dial therefore matches states[currentIndex].Rotation only when the stored
		// angles step by +90 for each index.
		Quaternion endRotation = startRotation * Quaternion.Euler(0, 90f, 0);

		Material lastMat = this.GetMaterial(this.states[lastIndex].Type);
		Material currentMat = this.GetMaterial(this.states[this.currentIndex].Type);

		this.StartCoroutine(
			this.Chain(
				Extensions.Action(() => {	this.SetIsRotating(true); } ),
				lastMat.FadeMaterialEmission(Color.clear, this.glowTime),
				this.Rotate(startRotation, endRotation, this.rotationTime),
				currentMat.FadeMaterialEmission(glowColor, this.glowTime),
				Extensions.Action(() => {
					this.CurrentState = this.states[this.currentIndex].Type;
					this.SetIsRotating(false);
				})
			)
		);
	}

	/// <summary>
	/// Time-based slerp shaped by rotationCurve. With rotationTime 1, a frame at 0.5 s evaluates
	/// the curve at 0.5, which is halfway on the default linear curve. With transitionTime 0, the
	/// first percentage is 0/0 = NaN, so the loop is skipped and the rotation snaps to the end.
	/// </summary>
	private IEnumerator Rotate(Quaternion startRotation, Quaternion endRotation, float transitionTime) {
		float enterTime = Time.time;

		float timeSinceStart = Time.time - enterTime;
		float percentage = timeSinceStart / transitionTime;

		this.transform.rotation = startRotation;
		
		while (percentage < 1.0f) {
			timeSinceStart = Time.time - enterTime;
			percentage = timeSinceStart / transitionTime;
			this.transform.rotation = Quaternion.Slerp(startRotation, endRotation, this.rotationCurve.Evaluate(percentage));

			yield return new WaitForEndOfFrame();
		}

		// Sets the exact end rotation whatever percentage the last frame sampled.
		this.transform.rotation = endRotation;
	}
}
