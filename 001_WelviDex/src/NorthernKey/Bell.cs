/*
 * A NorthernKey bell that extends BaseBell with sound, swing animation, screen shake, a ringing
 * collider and a timer, and acts as a puzzle objective that is complete while ringing. Stepping on
 * it rings it: emission fades from 0 to 2.5, the collider is enabled, sounds, shake and timer
 * start, and OnCompleted is raised, followed by OnStartedRinging. Stepping off only unparents the
 * player. Ringing stops when Update sees the timer finish, which undoes each effect and raises
 * OnUncompleted, followed by OnStoppedRinging.
 */
using System;
using DarkTonic.MasterAudio;
using UnityEngine;

namespace NorthernKey {
	public class Bell : BaseBell, IPuzzleObjective {

		#region Inspector

		[SerializeField] private AudioSource bellImpact;
		[SerializeField] private AudioSource loopingBell;
		[SerializeField] private AnimatorTrigger swingTrigger;
		[SerializeField] private AnimatorTrigger stopSwingTrigger;
		[SerializeField] private Timer activeTimer;
		[SerializeField] private float audioFadeOutTime = 2;
		[SerializeField] private float shakeIntensity;
		/// <summary>
		/// Disabled in Awake and enabled only between StartRinging and StopRinging.
		/// </summary>
		[SerializeField] private Collider ringingCollider;
		
		#endregion

		/// <summary>
		/// Holds the shake this bell started so that EndCameraShake can end it.
		/// </summary>
		private FadeableScreenshake screenShake;

		#region Unity events

		protected override void Awake() {
			base.Awake();
			if (this.ringingCollider != null) {
				this.ringingCollider.enabled = false;
			}
		}

		/// <summary>
		/// Polls the timer only while ringing; once ResetIfDone returns true, ringing stops.
		/// </summary>
		private void Update() {
			if (!isActive) {
				return;
			}
			if (this.activeTimer.ResetIfDone()) {
				this.StopRinging();
			}
		}

		#endregion

		#region BaseBell

		/// <summary>
		/// Unlike BaseBell, leaving the button does not stop ringing; only the timer does.
		/// </summary>
		public override void OnStepExit() {
			if (this.ButtonGameObject != null) {
				Player.Instance.SetParent(null);
				return;
			}
			
		}

		/// <summary>
		/// Replaces BaseBell.StartRinging without calling it and does not check isActive itself;
		/// the guard against restarting is in BaseBell.OnStepEnter.
		/// </summary>
		public override void StartRinging() {
			if (!this.Activated) {
				return;
			}
			Material m = GlowMaterial.GetMaterial();	
			if (m != null) {
				StartCoroutine(
					m.FadeMaterialEmission(0, 2.5f, GlowFadeTime));
			}
			if (this.ringingCollider != null) {
				this.ringingCollider.enabled = true;
			}
			if (this.ButtonGameObject != null) {
				if (this.movingCoroutine != null) {
					this.StopCoroutine(this.movingCoroutine);
				}
				float speed = Mathf.Abs(Player.Instance.Velocity.y);
				float time = speed > 0f ? 1 / speed : 1f;
				movingCoroutine = this.StartCoroutine(
					this.ButtonGameObject.transform.MoveLocal(
						this.ButtonGameObject.transform.localPosition,
						this.ButtonLocalDown,
						time));
			}
			if (this.bellImpact != null) {
				this.bellImpact.Play();
			}
			if (this.loopingBell != null) {
				// Volume is restored here because StopRinging fades it to 0 and only pauses the
				// source.
				this.loopingBell.volume = 1;
				this.loopingBell.Play();
			}
			this.StartScreenshake();
			this.activeTimer.Start();
			this.isActive = true;
			this.swingTrigger.SetTrigger();
			// isActive is already true at this point, so IsCompleted returns true inside
			// OnCompleted handlers.
			this.RaiseOnCompleted(this);
			this.RaiseOnStartedRinging();
		}

		public override void StopRinging() {
			// Cleared first so that IsCompleted already reads false when OnUncompleted is raised.
			this.isActive = false;
			if (this.ringingCollider != null) {
				this.ringingCollider.enabled = false;
			}
			if (this.ButtonGameObject != null) {
				if (this.movingCoroutine != null) {
					this.StopCoroutine(this.movingCoroutine);
				}
				this.movingCoroutine = StartCoroutine(
					ButtonGameObject.transform.MoveLocal(
						ButtonGameObject.transform.localPosition,
						ButtonLocalUp,
						1));
			}
			if (this.loopingBell != null) {
				// Fades the looping volume from 1 to 0 over audioFadeOutTime, then pauses the
				// source.
				StartCoroutine(
					this.Chain(
						Extensions.FadeAudioSourceVolume(loopingBell, 1, 0, this.audioFadeOutTime),
						Extensions.Action(() => {
							loopingBell.Pause();
						})));
			}
			
			Material m = GlowMaterial.GetMaterial();
			if (m != null) {
				StartCoroutine(
					m.FadeMaterialEmission(2.5f, 0, GlowFadeTime));
			}
			this.stopSwingTrigger.SetTrigger();
			this.EndCameraShake();
			this.RaiseOnUncompleted(this);
			this.RaiseOnStoppedRinging();
		}

		#endregion
		#region IPuzzleObjective
		
		public event Action<IPuzzleObjective> OnCompleted;
		public event Action<IPuzzleObjective> OnUncompleted;

		public bool IsCompleted() {
			return isActive;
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

		#region Camera

		public void StartScreenshake() {
			// A zero intensity skips the shake and leaves any earlier screenShake reference in
			// place.
			if (this.shakeIntensity == 0) {
				return;
			}
			this.screenShake = new FadeableScreenshake(this.shakeIntensity);
			CameraController.Instance.Screenshake(this.screenShake);
		}

		public void EndCameraShake() {
			if (this.screenShake != null) {
				this.screenShake.End(this, 2);
			}
		}

		#endregion

	}
}
