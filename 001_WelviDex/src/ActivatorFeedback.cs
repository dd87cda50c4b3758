/*
 * Drives the glow, light, particle, sound and animator feedback of an activator around an assigned
 * Trigger, whose availability and activation events it subscribes to in Awake. While the trigger
 * is available, a player entering the collider dims the long glow planes and stops the particles,
 * and the power lines then rise or fall as the lantern is shown or hidden; leaving reverses this.
 * Each fade helper keeps a handle to the coroutine for its channel and stops it before starting a
 * new one, so the latest request wins. InteractFeedback locks the player's controls, turns the
 * player toward the activator, plays the activation pose and the beam dissolve, then restores the
 * earlier permissions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using WelviDex.Extensions;
using UnityEngine;


/// <summary>
/// Awake forces the required collider into a trigger so that OnTriggerEnter and OnTriggerExit fire
/// for the player.
/// </summary>
[RequireComponent(typeof(Collider))]
public class ActivatorFeedback : MonoBehaviour {

	[SerializeField]
	private string activationFeedSoundGroup;
	[SerializeField]
	private GameObject TriggerParticleFeedback;

	[SerializeField]
	private Trigger trigger;

	[SerializeField]
	[ColorUsage(true, true, 0f, 8f, 0.125f, 3f)]
	private Color baseGlowColor = Color.white;
	[SerializeField]
	private float maxLightIntensity = 1f;

	[SerializeField]
	private float ikMoveTime = 1f;

	[Header("Visuals")]
	[SerializeField]
	private RendererMaterial powerLines;
	[SerializeField]
	private AnimatorTrigger animationApproach, animationFinished;
	[SerializeField]
	private AnimatorTrigger animationTrigger;
	[SerializeField]
	private RendererMaterial[] longGlowPlanes;
	[SerializeField]
	private RendererMaterial[] shortGlowPlanes;
	[SerializeField]
	private RendererMaterial baseGlow;
	[SerializeField]
	private ParticleSystem[] particlesSystems;
	[SerializeField]
	private Light light;
	[SerializeField]
	private RendererMaterial beamMaterial;
	[SerializeField]
	private DynamicPoint lookAt;
	[SerializeField]
	private DynamicPoint lanternHoldPoint;

	[Header("Audio")]
	[SerializeField]
	private AudioSource ambienceSource;

	[SerializeField]
	private string cubeSound, lightLineSound;

	/// <summary>
	/// Enabled when the trigger becomes available and disabled when it becomes unavailable, which
	/// switches the enter and exit handling on and off.
	/// </summary>
	private Collider collider;

	/// <summary>
	/// Each single handle holds the running fade for one channel, so the next fade on that channel
	/// can stop it first.
	/// </summary>
	private Coroutine powerLineRoutine;
	private Coroutine beamRoutine;
	private Coroutine lightRoutine;
	private Coroutine baseRoutine;
	private Coroutine ambientRoutine;

	private List<Coroutine> powerLineRoutines;
	/// <summary>
	/// One entry per faded plane; the starting capacity of 4 is only a size hint and does not limit
	/// the number of planes.
	/// </summary>
	private List<Coroutine> longGlowPlaneRoutines;
	private List<Coroutine> shortGlowPlaneRoutines;

	public void Awake()
	{
		powerLineRoutines = new List<Coroutine>(4);
		longGlowPlaneRoutines = new List<Coroutine>(4);
		shortGlowPlaneRoutines = new List<Coroutine>(4);

		collider = GetComponent<Collider>();
		collider.isTrigger = true;

		// The handlers are registered in Awake, so they are in place before the trigger raises any
		// event.
		trigger.OnBecameAvailable += OnTriggerBecameAvailable;
		trigger.OnBecameUnavailable += OnTriggerBecameUnavailable;
		trigger.OnTrigger.AddListener(OnTriggerTrigger);
	}

	public void Start()
	{

	}

	private void OnTriggerTrigger(TriggerEventArgs args)
	{
		TriggerParticleFeedback.SetActive(true);
		// Only null is tested, so an empty group name still reaches MasterAudio.
		if (activationFeedSoundGroup != null)
		{
		MasterAudio.PlaySound3DFollowTransformAndForget (activationFeedSoundGroup, gameObject.transform);
		}

	}


	/// <summary>
	/// Fades everything out over 1 s, with the power lines going from 1 to 0 over 0.4 s.
	/// OnTriggerExit returns early once the trigger is unavailable, so this is where the lantern
	/// handler is removed from the interacting player.
	/// </summary>
	private void OnTriggerBecameUnavailable(InteractableTrigger interactableTrigger)
	{
		FadeShortGlowPlanes(0f, 1f, 0f, 1f);
		FadeLongGlowPlanes(0f, 1f, 0f, 1f);
		FadePowerlines(0f, 1f, 0f, 0.4f);
		FadeBase(baseGlowColor, Color.black, 1f);
		FadeLight(maxLightIntensity, 0.01f, 1f);
		FadeAmbientSource(1f, 0f, 1f);
		MasterAudio.PlaySound3DAtTransformAndForget(lightLineSound, transform);
		
		StopParticles();
		animationFinished.SetTrigger();
		collider.enabled = false;

		if (interactableTrigger.InteractingWithGameObject != null)
		{
			Player player = interactableTrigger.InteractingWithGameObject.GetComponent<Player>();
			if (player != null)
			{
				player.OnLanternToggle -= OnPlayerLanternToggled;
			}
		}
	}

	/// <summary>
	/// Fades the base, glow planes, light and ambience back in over 1 s and restarts the particles.
	/// It clears the three animator triggers before the collider is enabled again.
	/// </summary>
	private void OnTriggerBecameAvailable(InteractableTrigger interactableTrigger)
	{
		FadeBase(Color.black, baseGlowColor, 1f);
		FadeShortGlowPlanes(0f, 0f, 1f, 1f);
		FadeLongGlowPlanes(0f, 0f, 1f, 1f);
		FadeLight(0f, maxLightIntensity, 1f);
		FadeAmbientSource(0f, 1f, 1f);
		PlayParticles();

		ResetTriggers();
		collider.enabled = true;
	}

	/// <summary>
	/// The previous permissions are captured before they are cleared and put back by the closing
	/// action. If the lantern was hidden, it is shown and 1 s is taken from the feedback time. For
	/// example, with ActionTime 3 and the lantern hidden, Chain receives a 1 s wait followed by
	/// DoFeedback(2); with the lantern already showing, it receives a 0 s wait and DoFeedback(3).
	/// </summary>
	public void InteractFeedback(TriggerEventArgs args)
	{
		bool oldChangeStateAllowed = Player.Instance.ChangeStateAllowed;
		bool oldMovementAllowed = Player.Instance.MovementAllowed;
		bool oldJumpingAllowed = Player.Instance.JumpingAllowed;

		Player.Instance.AllowChangeOfState(false);
		Player.Instance.AllowMovement(false);
		Player.Instance.AllowJump(false);

		float feedbackDelay = 0f;

		if (!Player.Instance.LanternWrapper.IsShowing)
		{
			Player.Instance.LanternWrapper.Show();
			feedbackDelay += 1f;
		}

		// The direction from the player to lookAt is passed through Horizontal and normalized,
		// then turned into a LookRotation about Vector3.up. This 0.5 s turn runs as its own
		// coroutine alongside the chain.
		StartCoroutine(Player.Instance.CachedTransform.Rotate(Player.Instance.CachedTransform.rotation, Quaternion.LookRotation(((lookAt.GetPoint() - Player.Instance.CachedTransform.position).Horizontal()).normalized, Vector3.up),0.5f));

		StartCoroutine (this.Chain(
			feedbackDelay.Wait(),
			DoFeedback(args.ActionTime - feedbackDelay),
			Extensions.Action( () => { 
				Player.Instance.AllowChangeOfState (oldChangeStateAllowed);
				Player.Instance.AllowMovement (oldMovementAllowed);
				Player.Instance.AllowJump (oldJumpingAllowed);
			})
			));
	}

	/// <summary>
	/// center takes the activator's x and z and the player's height, and the player is moved to 0.5
	/// units from it along their current side. For example, an activator at (0,0,0) and a player at
	/// (2,1,0) give center (0,1,0), dir (1,0,0) and a target of (0.5,1,0).
	/// </summary>
	private IEnumerator DoFeedback(float waitTime)
	{
		Vector3 center = this.transform.position;
		center.y = Player.Instance.CachedTransform.position.y;

		Vector3 dir = (Player.Instance.CachedTransform.position - center).normalized;

		float length = 0.5f;
		StartCoroutine(Player.Instance.CachedTransform.Move(Player.Instance.CachedTransform.position, center + dir * length, 0.5f));
		MecanimUtility.BlendLayer(Player.Instance.HumanFormSet.AnimatorReference, Player.ANIMLAYER_HUMAN_FULLBODY, 0f, 1f, 0.5f, 0f);
		Player.Instance.HumanFormSet.AnimatorReference.Play("Flat Activator Idle", Player.ANIMLAYER_HUMAN_FULLBODY);
		animationTrigger.SetTrigger();

		// The beam dissolves in over half the wait, and its reverse fade starts only after the
		// full wait. With waitTime 2, each fade lasts 1 s.
		float beamFadeTime = waitTime * 0.5f;

		FadeBeam(1f, 0f, beamFadeTime);
		yield return new WaitForSeconds (waitTime);
		FadeBeam(0f, 1f, beamFadeTime);

		MecanimUtility.BlendLayer(Player.Instance.HumanFormSet.AnimatorReference, Player.ANIMLAYER_HUMAN_FULLBODY, 1f, 0f, 0.5f, 0f);
	}

	/// <summary>
	/// Entries are ignored while the trigger is unavailable. Subscribing to the lantern event even
	/// when the lantern is hidden lets a later show raise the power lines.
	/// </summary>
	public void OnTriggerEnter(Collider other)
	{
		if (trigger.Availability == InteractableTrigger.TriggerAvailability.Unavailable)
		{
			return;
		}

		Player player = other.GetComponent<Player>();
		if (player != null)
		{
			ResetTriggers();

			FadeLongGlowPlanes(0f, 1f, 0f, 1f);
			StopParticles();
			player.OnLanternToggle += OnPlayerLanternToggled;
			if (player.LanternWrapper.IsShowing)
			{
				// This is the same response as the lantern being switched on, but the rise takes
				// 0.25 s instead of 0.4 s.
				FadePowerLinesFromCurrent(1f, 0.25f);
				animationApproach.SetTrigger();
				MasterAudio.PlaySound3DAtTransformAndForget(cubeSound, transform);
				MasterAudio.PlaySound3DAtTransformAndForget(lightLineSound, transform);
			}
		}
	}

	public void OnTriggerExit(Collider other)
	{
		if (trigger.Availability == InteractableTrigger.TriggerAvailability.Unavailable)
		{
			return;
		}

		Player player = other.GetComponent<Player>();
		if (player != null)
		{
			FadeLongGlowPlanes(0f, 0f, 1f, 1f);
			// Draining over 1.75 s starts from whatever threshold the power lines currently have.
			FadePowerLinesFromCurrent(0f, 1.75f);
			animationFinished.SetTrigger();
			PlayParticles();

			player.OnLanternToggle -= OnPlayerLanternToggled;
		}
	}

	/// <summary>
	/// A lantern shown while the player is inside raises the power lines; a hidden lantern lowers
	/// them over 0.55 s and plays the finished animation.
	/// </summary>
	private void OnPlayerLanternToggled(Player.LanternToggledEventArgs lanternToggledEventArgs)
	{
		if (lanternToggledEventArgs.IsShowing)
		{
			FadePowerLinesFromCurrent(1f, 0.4f);
			animationApproach.SetTrigger();
			MasterAudio.PlaySound3DAtTransformAndForget(cubeSound, transform);
			MasterAudio.PlaySound3DAtTransformAndForget(lightLineSound, transform);
		}
		else
		{
			FadePowerLinesFromCurrent(0f, 0.55f);
			MasterAudio.PlaySound3DAtTransformAndForget(lightLineSound, transform);
			animationFinished.SetTrigger();
		}
	}

	private void FadeAmbientSource(float start, float end, float time)
	{
		if (ambientRoutine != null)
		{
			StopCoroutine(ambientRoutine);
		}

		if (ambienceSource != null)
		{
			ambientRoutine = StartCoroutine(ambienceSource.FadeAudioSourceVolume(start, end, time));
		}
	}

	private void FadeBeam(float start, float end, float time)
	{
		if (beamRoutine != null)
		{
			StopCoroutine(beamRoutine);
		}

		// When GetMaterial returns null no new fade starts, but the previous beam fade has already
		// been stopped.
		Material material = beamMaterial.GetMaterial();
		if (material != null)
		{
			beamRoutine = StartCoroutine(material.FadeMaterialFloat("_DissolveAmount", 0f, start, end, time));
		}
	}

	private void FadeLight(float start, float end, float time)
	{
		if (lightRoutine != null)
		{
			StopCoroutine(lightRoutine);
		}

		if (light != null)
		{
			lightRoutine = StartCoroutine(light.FadeLightIntensity(start, end, time));
		}
	}

	private void FadeBase(Color start, Color end, float time)
	{
		if (baseRoutine != null)
		{
			StopCoroutine(baseRoutine);
		}

		Material material = baseGlow.GetMaterial();
		if (material != null)
		{
			baseRoutine = StartCoroutine(material.FadeMaterialEmission(start, end, time));
		}
	}

	/// <summary>
	/// Starting from the material's current threshold keeps an interrupted fade from jumping. For
	/// example, a rise stopped at 0.6 continues as a fade from 0.6 to the new end.
	/// </summary>
	private void FadePowerLinesFromCurrent(float end, float time)
	{
		Material material = powerLines.GetMaterial();
		if (material != null)
		{
			string name = "_PowerLineThreshold";
			float start = material.GetFloat(name);
			if (powerLineRoutine != null)
			{
				StopCoroutine(powerLineRoutine);
			}

			powerLineRoutine = StartCoroutine(material.FadeMaterialFloat(name, 0f, start, end, time));
		}
	}

	/// <summary>
	/// Unlike FadePowerLinesFromCurrent, this takes an explicit start value and a delay, both
	/// passed to FadeMaterialFloat.
	/// </summary>
	private void FadePowerlines(float delay, float start, float end, float time)
	{
		StopRoutines(powerLineRoutines);

		Material material = powerLines.GetMaterial();
		if (material != null)
		{
			StartCoroutine(material.FadeMaterialFloat("_PowerLineThreshold", delay, start, end, time));
		}
	}

	/// <summary>
	/// Fades in progress on these planes are stopped first, then one alpha fade per plane is
	/// started. Planes whose material is null are skipped.
	/// </summary>
	private void FadeLongGlowPlanes(float delay, float start, float end, float time)
	{
		StopRoutines(longGlowPlaneRoutines);
		for (int i = 0; i < longGlowPlanes.Length; i++)
		{
			Material material = longGlowPlanes[i].GetMaterial();
			if (material != null)
			{
				longGlowPlaneRoutines.Add(StartCoroutine(material.FadeMaterialAlpha("_Color", delay, start, end, time)));
			}
		}
	}

	private void FadeShortGlowPlanes(float delay, float start, float end, float time)
	{
		StopRoutines(shortGlowPlaneRoutines);
		for (int i = 0; i < shortGlowPlanes.Length; i++)
		{
			Material material = shortGlowPlanes[i].GetMaterial();
			if (material != null)
			{
				shortGlowPlaneRoutines.Add(StartCoroutine(material.FadeMaterialAlpha("_Color", delay, start, end, time)));
			}
		}
	}

	/// <summary>
	/// Null handles are skipped, and the list is cleared so that later stops don't reuse finished
	/// handles.
	/// </summary>
	private void StopRoutines(List<Coroutine> routines)
	{
		for (int i = 0; i < routines.Count; i++)
		{
			if (routines[i] != null)
			{
				StopCoroutine(routines[i]);
			}
		}
		routines.Clear();
	}

	private void PlayParticles()
	{
		for (int i = 0; i < particlesSystems.Length; i++)
		{
			particlesSystems[i].Play();
		}
	}

	private void StopParticles()
	{
		for (int i = 0; i < particlesSystems.Length; i++)
		{
			particlesSystems[i].Stop();
		}
	}

	/// <summary>
	/// Clears all three animator triggers so that none set earlier is still pending.
	/// </summary>
	private void ResetTriggers()
	{
		animationApproach.ResetTrigger();
		animationFinished.ResetTrigger();
		animationTrigger.ResetTrigger();
	}
}
