/*
 * Makes a trigger collider that the player can use while their lantern is showing. Entering the
 * volume, or toggling the lantern inside it, adds this trigger to the player's interaction
 * collection. Interact checks readiness and every predicate, then flips State and raises its
 * events. A success removes the interaction, locks the lantern, can run a camera move out and
 * back, and fires onTrigger at once or after a delay. After the longer wait it unlocks the lantern
 * and re-registers, unless a OneWay trigger has gone unavailable.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using JetBrains.Annotations;

[RequireComponent(typeof(Collider))]
[SelectionBase]
[Serializable]
public class Trigger : InteractableTrigger
{
	[SerializeField]
	private AudioMixer audioMixer;
	[SerializeField]
	private TriggerMode triggerMode;
	/// <summary>
	/// Counts every write through the State setter. OneWay mode is ready only while this is zero,
	/// and only Reset sets it back to zero.
	/// </summary>
	private int triggerCount;
	public float onTriggerDelay;
	private Collider trigger;
	[NonSerialized]
	private bool originalState;
	[SerializeField]
	[ReadOnly]
	private bool state;
	[UsedImplicitly]
	[SerializeField]
	private bool useCameraLocation;
	[SerializeField]
	private bool fadeActivatorAmbience;
	[UsedImplicitly]
	[SerializeField]
	private CameraLocation cameraLocation;
	[UsedImplicitly]
	[SerializeField]
	private List<ITriggerPredicateContainer> predicates;
	[UsedImplicitly]
	[SerializeField]
	private TriggerUnityEvent onInteract;
	[UsedImplicitly]
	[SerializeField]
	private TriggerUnityEvent onTrigger;
	[UsedImplicitly]
	[SerializeField]
	private TriggerUnityEvent onSuccess;
	[UsedImplicitly]
	[SerializeField]
	private TriggerUnityEvent onFailure;

	/// <summary>
	/// The camera chain started by DoCameraMovement, kept so Cancel can stop it; null when no chain
	/// is running.
	/// </summary>
	private Coroutine cameraMovementRoutine;
	/// <summary>
	/// The camera pose saved before the scripted move; both the chain and Cancel return the camera
	/// to it.
	/// </summary>
	private CameraLocation startLocation;
	/// <summary>
	/// Tracks registration in a player's interaction collection, changed only when the base add or
	/// remove call succeeds.
	/// </summary>
	private bool isAdded;

	private bool toggleReady = true;

	[SerializeField]
	private float cameraInTime = 1;
	[SerializeField]
	private float cameraStillTime = 1;
	[SerializeField]
	private float cameraOutTime = 1;

	/// <summary>
	/// Length of the whole scripted camera move, or zero without a camera location; with the
	/// defaults this is 1 + 1 + 1 = 3 seconds.
	/// </summary>
	private float CameraTime
	{
		get
		{
			return (UseCameraLocation) ? cameraInTime + cameraStillTime + cameraOutTime : 0;
		}
	}

	public bool State
	{
		get { return state; }
		// Each assignment counts, even one that writes the same value. Reset writes the field
		// directly, so restoring the state is not counted.
		set
		{
			++triggerCount;
			state = value;
		}
	}

	public TriggerUnityEvent OnInteract
	{
		get { return onInteract; }
	}

	public TriggerUnityEvent OnTrigger
	{
		get { return onTrigger; }
	}

	public TriggerUnityEvent OnSuccess
	{
		get { return onSuccess; }
	}

	public TriggerUnityEvent OnFailure
	{
		get { return onFailure; }
	}

	public bool UseCameraLocation
	{
		get { return useCameraLocation; }
		set { useCameraLocation = value; }
	}

	public enum TriggerMode
	{
		OneWay,
		Toggle
	}

	public TriggerMode Mode
	{
		get { return triggerMode; }
		set { triggerMode = value; }
	}

	/// <summary>
	/// Forces the collider into trigger mode so OnTriggerEnter and OnTriggerExit fire. State is
	/// only read here, so the count stays at zero.
	/// </summary>
	protected override void Awake()
	{
		trigger = GetComponent<Collider>();
		trigger.isTrigger = true;
		originalState = State;

		Interaction.AddUpdateAction(Interact);
		Interaction.AddCancelAction(Cancel);
	}

	public override void Interact()
	{
		// A disabled trigger, an unavailable one, a used OneWay trigger or a Toggle trigger held
		// by SetReady(false) stops here and raises no event.
		if (!Ready())
		{
			return;
		}

		if (EvaluatePredicates())
		{
			State = !State;

			// Pulls the interaction out for the whole sequence so it can't be started again while
			// it runs.
			RemoveInteract(lastCollection);

			// Everything after this waits for the longer of the two times; e.g. a delay of 0.5
			// with default camera times gives max(0.5, 3) = 3 seconds.
			float triggerEventTime = Mathf.Max(onTriggerDelay, CameraTime);

			TriggerSuccess(triggerEventTime);

			DoCameraMovement();

			Player player = InteractingWithGameObject.GetComponent<Player>();
			if (player != null)
			{
				player.LanternAbility.Lock();
			}

			OnInteract.Invoke(new TriggerEventArgs(this, triggerEventTime));

			// A zero delay raises onTrigger in the same call, right after onInteract; otherwise a
			// coroutine on this component raises it later.
			if (onTriggerDelay == 0)
			{
				OnTrigger.Invoke(new TriggerEventArgs(this));
			}
			else
			{
				StartCoroutine(Extensions.DelayedAction(onTriggerDelay, () => OnTrigger.Invoke(new TriggerEventArgs(this))));
			}

			if (fadeActivatorAmbience && audioMixer != null)
			{
				// Runs the named parameter from 1 to 0.0001 across the trigger delay, then from
				// 0.0001 back to 1 over one second once the delay has passed.
				StartCoroutine(Extensions.FadeAudioMixerVolume("AAFadeble", 1.0f, 0.0001f, onTriggerDelay));
				if (onTriggerDelay == 0)
				{
					StartCoroutine(Extensions.FadeAudioMixerVolume("AAFadeble", 0.0001f, 1.0f, 1));
				}
				else
				{
					StartCoroutine(Extensions.Chain(this,
					                     Extensions.Wait(onTriggerDelay),
					                     Extensions.FadeAudioMixerVolume("AAFadeble", 0.0001f, 1.0f, 1)));
				}
			}

			StartCoroutine(Extensions.DelayedAction(triggerEventTime, () =>
			                                               {
				                                               if (player != null)
				                                               {
					                                               player.LanternAbility.Unlock();
				                                               }

				                                               // Making a OneWay trigger unavailable first makes
				                                               // Ready false, so the check below does not
				                                               // re-register it.
				                                               if (triggerMode == TriggerMode.OneWay)
				                                               {
					                                               MakeUnavailable();
				                                               }

				                                               if (Ready() && AddInteractionCondition())
				                                               {
					                                               AddInteract(lastCollection, InteractingWithGameObject);
				                                               }
			                                               }));
		}
		else
		{
			TriggerFailure();
		}
	}

	/// <summary>
	/// Stops the camera chain and snaps back to the stored start location; the camera mode and
	/// input reset at the end of the chain are applied here when it is stopped.
	/// </summary>
	public override void Cancel()
	{
		if (cameraMovementRoutine != null)
		{
			StopCoroutine(cameraMovementRoutine);
			cameraMovementRoutine = null;
			CameraController.Instance.CurrentMode = CameraController.Mode.Automatic;
			CameraController.Instance.TakesInput = true;
		}

		if (useCameraLocation && startLocation != null)
		{
			CameraController.Instance.Set(startLocation);
		}
	}

	/// <summary>
	/// Saves the camera pose and takes camera control from the player. Moves to cameraLocation over
	/// cameraInTime, holds for cameraStillTime, returns over cameraOutTime, then hands control
	/// back.
	/// </summary>
	private void DoCameraMovement()
	{
		if (!UseCameraLocation)
		{
			return;
		}

		startLocation = CameraController.Instance.ToCameraLocation();
		CameraController.Instance.CurrentMode = CameraController.Mode.Manual;
		CameraController.Instance.TakesInput = false;

		CameraController.Instance.Set(cameraLocation, cameraInTime);

		cameraMovementRoutine = StartCoroutine(Extensions.Chain(this,
		                                             Extensions.Wait(cameraInTime + cameraStillTime),
		                                             Extensions.Action(() => CameraController.Instance.Set(startLocation, cameraOutTime)),
		                                             Extensions.Wait(cameraOutTime),
		                                             Extensions.Action(() =>
		                                                    {
			                                                    CameraController.Instance.CurrentMode = CameraController.Mode.Automatic;
			                                                    CameraController.Instance.TakesInput = true;
		                                                    })));
	}

	/// <summary>
	/// Returns false for a disabled component or an unavailable trigger. Otherwise the mode
	/// decides: OneWay is ready only before its first trigger, Toggle while toggleReady is set.
	/// </summary>
	private bool Ready()
	{
		if (!enabled || Availability != TriggerAvailability.Available)
		{
			return false;
		}

		switch (triggerMode)
		{
			case TriggerMode.OneWay:
				return (triggerCount == 0);
			case TriggerMode.Toggle:
				return toggleReady;
			default:
				return false;
		}
	}

	/// <summary>
	/// Restores the loaded state and clears the count so a OneWay trigger can fire again; it is
	/// made available if it had been turned off.
	/// </summary>
	public void Reset()
	{
		state = originalState;
		triggerCount = 0;

		if (triggerMode == TriggerMode.OneWay && Availability == TriggerAvailability.Unavailable)
		{
			MakeAvailable();
		}
	}

	/// <summary>
	/// Every predicate must pass. The loop stops at the first failure, and an empty list passes.
	/// </summary>
	private bool EvaluatePredicates()
	{
		bool returnValue = true;

		for (int i = 0; i < predicates.Count; i++)
		{
			ITriggerPredicateContainer predicateContainer = predicates[i];
			if (!predicateContainer.Result.Passes())
			{
				returnValue = false;
				break;
			}
		}

		return returnValue;
	}

	public override bool AddInteract(Interactions.IInteractableCollection collection, GameObject interactingWith)
	{
		bool returnValue = base.AddInteract(collection, interactingWith);

		if (returnValue)
		{
			isAdded = true;
		}

		return returnValue;
	}

	public override bool RemoveInteract(Interactions.IInteractableCollection collection)
	{
		bool returnValue = base.RemoveInteract(collection);

		if (returnValue)
		{
			isAdded = false;
		}

		return returnValue;
	}

	/// <summary>
	/// Listens for lantern toggles while the player stays inside, so the interaction follows the
	/// lantern; it is added at once only if the lantern already shows.
	/// </summary>
	protected override void OnTriggerEnter(Collider other)
	{
		Player player = other.GetComponent<Player>();

		if (player != null)
		{
			player.OnLanternToggle += OnPlayerLanternToggle;

			if (player.LanternWrapper.IsShowing)
			{
				AddInteract(player.Interacts, player.gameObject);
			}
		}
	}

	protected override void OnTriggerExit(Collider other)
	{
		Player player = other.GetComponent<Player>();

		if (player != null)
		{
			player.OnLanternToggle -= OnPlayerLanternToggle;

			if (isAdded)
			{
				RemoveInteract(player.Interacts);
			}
		}
	}

	/// <summary>
	/// Acts only on a change: it adds when the lantern appears and nothing is registered, and
	/// removes when the lantern hides and something is.
	/// </summary>
	private void OnPlayerLanternToggle(Player.LanternToggledEventArgs args)
	{
		if (!isAdded && args.IsShowing)
		{
			AddInteract(args.Player.Interacts, args.Player.gameObject);
		}
		else if (isAdded && !args.IsShowing)
		{
			RemoveInteract(args.Player.Interacts);
		}
	}

	public override void MakeAvailable()
	{
		if (Availability == TriggerAvailability.Available)
		{
			return;
		}

		trigger.enabled = true;
		Availability = TriggerAvailability.Available;
		RaiseOnBecameAvailable();
	}

	/// <summary>
	/// Detaches from the interacting player, then disables the collider so no further enter or exit
	/// events arrive.
	/// </summary>
	public override void MakeUnavailable()
	{
		if (Availability == TriggerAvailability.Unavailable)
		{
			return;
		}

		if (InteractingWithGameObject != null)
		{
			Player player = InteractingWithGameObject.GetComponent<Player>();
			if (player != null)
			{
				player.OnLanternToggle -= OnPlayerLanternToggle;

				RemoveInteract(player.Interacts);
			}
		}

		trigger.enabled = false;
		Availability = TriggerAvailability.Unavailable;
		RaiseOnBecameUnavailable();
	}

	/// <summary>
	/// Read only by Ready's Toggle branch; it has no effect on a OneWay trigger.
	/// </summary>
	public void SetReady(bool value)
	{
		toggleReady = value;
	}

	private void TriggerSuccess(float time)
	{
		OnSuccess.Invoke(new TriggerEventArgs(this, time));
	}

	/// <summary>
	/// A failed OneWay attempt is reset before onFailure is raised, so the trigger stays usable.
	/// </summary>
	private void TriggerFailure()
	{
		if (triggerMode == TriggerMode.OneWay)
		{
			Reset();
		}

		OnFailure.Invoke(new TriggerEventArgs(this));
	}

	public void AddPredicate(ITriggerPredicate predicate)
	{
		ITriggerPredicateContainer container = new ITriggerPredicateContainer {Result = predicate};
		predicates.Add(container);
	}

	public void OnDrawGizmosSelected()
	{
		if (cameraLocation != null && useCameraLocation)
		{
			cameraLocation.Draw();
		}
	}
}
