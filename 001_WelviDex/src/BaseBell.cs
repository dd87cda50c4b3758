/*
 * Makes a bell the player rings by stepping on it: the trigger callbacks react only to colliders
 * carrying a Player component and call OnStepEnter or OnStepExit. StartRinging fades the glow
 * material toward GlowColor, moves the optional button toward ButtonLocalDown, sets isActive and
 * raises OnStartedRinging. StopRinging undoes each of these steps and raises OnStoppedRinging.
 * Activated gates starting only, and subclasses share isActive and movingCoroutine when they
 * override the ringing methods.
 */
using System;
using UnityEngine;

public class BaseBell : MonoBehaviour {

	#region Inspector

	[SerializeField] private RendererMaterial glowMaterial;
	[SerializeField] private GameObject buttonGameObject;
	[SerializeField] private Vector3 buttonLocalUp;
	[SerializeField] private Vector3 buttonLocalDown;
	[SerializeField] private float glowFadeTime = 1f;
	[SerializeField, ColorUsage(false, true, 0f, 3f, 0.125f, 8f)] private Color glowColor = Color.white;

	#endregion

	/// <summary>
	/// True between StartRinging and StopRinging; OnStepEnter reads it so that stepping onto a bell
	/// that is already ringing does not restart it.
	/// </summary>
	protected bool isActive;
	/// <summary>
	/// The button move in progress; every new move stops it first, so only one coroutine drives the
	/// button at a time.
	/// </summary>
	protected Coroutine movingCoroutine;

	public bool Activated { get; set; }

	public event Action OnStartedRinging;
	public event Action OnStoppedRinging;

	#region Properties

	protected RendererMaterial GlowMaterial {
		get {
			return this.glowMaterial;
		}
		set {
			this.glowMaterial = value;
		}
	}

	protected float GlowFadeTime {
		get {
			return this.glowFadeTime;
		}
		set {
			this.glowFadeTime = value;
		}
	}

	protected GameObject ButtonGameObject {
		get {
			return this.buttonGameObject;
		}
		set {
			this.buttonGameObject = value;
		}
	}

	protected Vector3 ButtonLocalUp {
		get {
			return this.buttonLocalUp;
		}
		set {
			this.buttonLocalUp = value;
		}
	}

	protected Vector3 ButtonLocalDown {
		get {
			return this.buttonLocalDown;
		}
		set {
			this.buttonLocalDown = value;
		}
	}

	protected Color GlowColor {
		get {
			return this.glowColor;
		}
		set {
			this.glowColor = value;
		}
	}

	#endregion

	#region Unity events

	/// <summary>
	/// Subclasses call this first and may then overwrite Activated.
	/// </summary>
	protected virtual void Awake() {
		this.Activated = true;
	}

	private void OnTriggerEnter(Collider other) {
		Player player = other.GetComponent<Player>();
		if (player != null) {
			this.OnStepEnter();
		}
	}

	private void OnTriggerExit(Collider other) {
		Player player = other.GetComponent<Player>();
		if (player != null) {
			this.OnStepExit();
		}
	}

	#endregion

	#region Ringing

	/// <summary>
	/// The player is parented to the button even when the bell is already ringing, so they ride the
	/// button either way.
	/// </summary>
	public virtual void OnStepEnter() {
		if (this.ButtonGameObject != null) {
			Player.Instance.SetParent(this.ButtonGameObject.transform);
		}
		if (this.isActive) {
			return;
		}
		this.StartRinging();
	}

	/// <summary>
	/// Without a button nothing happens here, so a bell like that keeps ringing after the player
	/// leaves.
	/// </summary>
	public virtual void OnStepExit() {
		if (this.ButtonGameObject != null) {
			Player.Instance.SetParent(null);
			this.StopRinging();
		}
	}

	public virtual void StartRinging() {
		if (!this.Activated) {
			return;
		}
		Material m = this.GlowMaterial.GetMaterial();
		if (m != null) {
			StartCoroutine(
				m.FadeMaterialEmission(this.GlowColor, this.GlowFadeTime));
		}
		if (this.ButtonGameObject != null) {
			if (this.movingCoroutine != null) {
				this.StopCoroutine(this.movingCoroutine);
			}
			float speed = Mathf.Abs(Player.Instance.Velocity.y);
			// Faster falls press the button quicker: a vertical speed of 4 gives 1/4 = 0.25 s, and
			// a player standing still (speed 0) gets 1 s.
			float time = speed > 0f ? 1 / speed : 1f;
			this.movingCoroutine = this.StartCoroutine(
				this.ButtonGameObject.transform.MoveLocal(
					this.ButtonGameObject.transform.localPosition,
					this.ButtonLocalDown,
					time));
		}
		this.isActive = true;
		this.RaiseOnStartedRinging();
	}

	/// <summary>
	/// Not gated by Activated, so a bell that was deactivated while ringing can still be stopped.
	/// </summary>
	public virtual void StopRinging() {
		this.isActive = false;
		if (this.ButtonGameObject != null) {
			if (this.movingCoroutine != null) {
				this.StopCoroutine(this.movingCoroutine);
			}
			this.movingCoroutine = this.StartCoroutine(
				this.ButtonGameObject.transform.MoveLocal(
					this.ButtonGameObject.transform.localPosition,
					this.ButtonLocalUp,
					1));
		}
		Material m = this.GlowMaterial.GetMaterial();
		if (m != null) {
			StartCoroutine(
				m.FadeMaterialEmission(Color.clear, this.GlowFadeTime));
		}
		this.RaiseOnStoppedRinging();
	}

	#endregion

	#region EventInvocators

	protected void RaiseOnStartedRinging() {
		if (OnStartedRinging != null) {
			OnStartedRinging();
		}
	}

	protected void RaiseOnStoppedRinging() {
		if (OnStoppedRinging != null) {
			OnStoppedRinging();
		}
	}

	#endregion

}
