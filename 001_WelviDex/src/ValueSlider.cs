/*
 * Runs a four-state machine of Idle, Powerup, Running and Powerdown, which visitor.Update advances
 * every frame. StartInteract is the interaction's enter action and sets one-shot flags that the
 * Idle and Running transitions consume. Powerup takes control from the player, moves the player
 * onto the playerPosition marker and moves the camera, then hands over to Running after enterTime.
 * Running turns input into value, delta or composite events on onChanged. Powerdown returns the
 * camera and goes back to Idle after exitTime, and player control is restored as it exits.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using WelviDex.Extensions;
using UnityEngine;
using UnityEngine.Events;

[SelectionBase]
public class ValueSlider : BaseSlider
{
	[SerializeField]
	private float sensitivity = 1;

	public enum OutputMode
	{
		Value,
		Delta
	}

	[Header("Specifics")]
	[SerializeField]
	private string powerDownLabelKey;
	[SerializeField]
	private OutputMode output;
	[SerializeField]
	[ProgressBar(1)]
	private float value = 0.5f;
	[SerializeField]
	private bool sendWhenZero;
	[SerializeField]
	private ValueSliderUnityEvent onChanged;
	[SerializeField]
	private float enterTime = 0.25f;
	[SerializeField]
	private float exitTime = 0.25f;
	[SerializeField]
	private float cameraTime = 2f;

	private const string IDLE_STATE = "Idle";
	private const string POWERUP_STATE = "Powerup";
	private const string POWERDOWN_STATE = "Powerdown";
	private const string RUNNING_STATE = "Running";

	private State<ValueSlider> root;
	private StateVisitor<ValueSlider> visitor;
	private CharacterActionSet actionSet;
	
	/// <summary>
	/// Consumed when read: the first read after setting returns true and clears the flag, so one
	/// request fires at most one transition.
	/// </summary>
	private bool PowerupTrigger
	{
		get
		{
			if (powerupTrigger)
			{
				powerupTrigger = false;
				return true;
			}
			return false;
		}
		set { powerupTrigger = value; }
	}

	private bool powerupTrigger;

	private bool PowerdownTrigger
	{
		get
		{
			if (powerdownTrigger)
			{
				powerdownTrigger = false;
				return true;
			}
			return false;
		}
		set { powerdownTrigger = value; }
	}

	private bool powerdownTrigger;

	private float actualEnterTime;

	public OutputMode Output
	{
		get { return output; }
	}

	/// <summary>
	/// Builds the state graph before base.Start runs, and the visitor starts in Idle. Powerup has
	/// no When transition; it leaves through PowerupAct.
	/// </summary>
	protected override void Start()
	{
		Interaction.AddEnterAction(StartInteract);

		actionSet = ActionSets.GetSet<CharacterActionSet>();

		root = new State<ValueSlider>("Root", this);
		State<ValueSlider> idle = root.AddChild(IDLE_STATE);
		State<ValueSlider> powerup = root.AddChild(POWERUP_STATE);
		State<ValueSlider> powerdown = root.AddChild(POWERDOWN_STATE);
		State<ValueSlider> running = root.AddChild(RUNNING_STATE);

		idle.To(powerup).When(() => PowerupTrigger);

		powerup.Enter(PowerupEnter).Act(PowerupAct).Exit(PowerupExit);
		running.Act(RunningAct).Exit(RunningExit);

		running.To(powerdown).When(() => PowerdownTrigger);

		powerdown.Enter(PowerdownEnter).Exit(PowerdownExit);
		powerdown.To(idle).When(() => powerdown.TimeInState >= exitTime);
		

		visitor = new StateVisitor<ValueSlider>(root, idle);

		base.Start();
	}

	/// <summary>
	/// Completing the puzzle while Running forces a power-down so the player gets control back. In
	/// any other state nothing changes here.
	/// </summary>
	protected override void OnPuzzleCompleted(IPuzzleObjective puzzleObjective)
	{
		if (visitor.IsInState(RUNNING_STATE))
		{
			visitor.ChangeState(POWERDOWN_STATE);
		}

		base.OnPuzzleCompleted(puzzleObjective);
	}

	private void Update()
	{
		visitor.Update();
	}

	/// <summary>
	/// Takes movement, sneaking, the lantern and the camera away from the player, saving the camera
	/// pose for PowerdownEnter. A single-axis input also shows its directional hint.
	/// </summary>
	private void PowerupEnter(StateVisitor<ValueSlider> visitor, params string[] args)
	{
		startCameraLoc = CameraController.Instance.ToCameraLocation();
		Player.Instance.MovementAllowed = false;
		Player.Instance.SneakingAllowed = false;
		Player.Instance.LanternAbility.Lock();
		CameraController.Instance.CurrentMode = CameraController.Mode.Manual;
		CameraController.Instance.TakesInput = false;

		cameraMovement = CameraController.Instance.Set(CameraLocation, cameraTime);

		if (InteractionElement != null)
		{
			InteractionElement.HidePlate();
		}

		if (DirectionalAssist != null)
		{
			switch (Input)
			{
				case InputDirection.Horizontal:
					DirectionalAssist.ShowHorizontal();
					break;
				case InputDirection.Vertical:
					DirectionalAssist.ShowVertical();
					break;
			}
		}

		actualEnterTime = enterTime;

		// Keeps the Vertical() part of the player's position and takes the Horizontal() part from
		// the playerPosition marker.
		Vector3 desiredPosition = playerPosition.transform.position.Horizontal() + Player.Instance.CachedTransform.position.Vertical();

		StartCoroutine(MovePlayer(Player.Instance.CachedTransform.position, desiredPosition, 1));
		StartCoroutine(RotatePlayer(Player.Instance.CachedTransform.rotation, playerPosition.transform.rotation, 1));

		StartCoroutine(PowerupFeedback(0));
	}

	/// <summary>
	/// Interpolates by elapsed Time.time over time; with time 1, half a second in gives 0.5. Once
	/// the fraction reaches 1 the loop ends and the exact end position is set.
	/// </summary>
	private IEnumerator MovePlayer(Vector3 startPosition, Vector3 endPosition, float time)
	{
		float enterTime = Time.time;

		float timeSinceStart = Time.time - enterTime;
		float percentage = timeSinceStart / time;

		while (percentage < 1)
		{
			timeSinceStart = Time.time - enterTime;
			percentage = timeSinceStart / time;

			Player.Instance.CachedTransform.position = Vector3.Lerp(startPosition, endPosition, percentage);

			yield return new WaitForEndOfFrame();
		}

		Player.Instance.CachedTransform.position = endPosition;
	}

	/// <summary>
	/// Uses the same timing as MovePlayer, with Slerp between the two rotations.
	/// </summary>
	private IEnumerator RotatePlayer(Quaternion startRotation, Quaternion endRotation, float time)
	{
		float enterTime = Time.time;

		float timeSinceStart = Time.time - enterTime;
		float percentage = timeSinceStart / time;

		while (percentage < 1)
		{
			timeSinceStart = Time.time - enterTime;
			percentage = timeSinceStart / time;

			Player.Instance.CachedTransform.rotation = Quaternion.Slerp(startRotation, endRotation, percentage);

			yield return new WaitForEndOfFrame();
		}

		Player.Instance.CachedTransform.rotation = endRotation;
	}

	/// <summary>
	/// Moves on to Running once actualEnterTime has passed, which is 0.25 seconds by default.
	/// </summary>
	private void PowerupAct(StateVisitor<ValueSlider> visitor)
	{
		if (visitor.CurrentState.TimeInState >= actualEnterTime)
		{
			visitor.ChangeState(RUNNING_STATE);
		}
	}
	
	/// <summary>
	/// The plate shows the localized powerDownLabelKey text for as long as Running lasts.
	/// </summary>
	private void PowerupExit(StateVisitor<ValueSlider> visitor)
	{
		if (InteractionElement != null)
		{
			string powerDownLabel = LocalizationUtility.Translate(powerDownLabelKey);
			InteractionElement.ShowPlate(powerDownLabel);
		}
	}

	/// <summary>
	/// With a delay of 0 nothing yields, so the whole body runs at once inside PowerupEnter.
	/// </summary>
	private IEnumerator PowerupFeedback(float delay)
	{
		if (delay != 0)
		{
			yield return new WaitForSeconds(delay);
		}

		Player.Instance.LanternWrapper.Lantern.AnimatorReference.SetTrigger("Freeze");
		
		Player.Instance.HumanFormSet.AnimatorReference.Play("Lantern Activator Start", Player.ANIMLAYER_HUMAN_FULLBODY);
		MecanimUtility.BlendLayer(Player.Instance.HumanFormSet.AnimatorReference, Player.ANIMLAYER_HUMAN_FULLBODY, 0.0f, 1.0f, 0.4f, 0.0f);
		MecanimUtility.BlendLayer(Player.Instance.HumanFormSet.AnimatorReference, Player.ANIMLAYER_HUMAN_WIELDLANTERN, 1.0f, 0.0f, 0.4f, 0.0f);
		IKUtility.BlendEffectorWeightLocked(gameObject, Player.Instance.IkContainer.Ik.solver.rightHandEffector, 0.6f, 0.0f, 0.5f, 0.0f, true, 1.5f);
		IKUtility.BlendChainWeightLocked(gameObject, Player.Instance.IkContainer.Ik.solver.rightArmChain, 1.0f, 0.0f, 0.5f, 0.0f);
	}

	/// <summary>
	/// Reverses the power-up blends and sends the camera back to startCameraLoc over exitTime, the
	/// same time Powerdown lasts before it returns to Idle.
	/// </summary>
	private void PowerdownEnter(StateVisitor<ValueSlider> visitor, params string[] args)
	{
		Player.Instance.LanternWrapper.Lantern.AnimatorReference.SetTrigger("Unfreeze");
		
		Player.Instance.HumanFormSet.AnimatorReference.Play("Lantern Activator Stop", Player.ANIMLAYER_HUMAN_FULLBODY);
		MecanimUtility.BlendLayer(Player.Instance.HumanFormSet.AnimatorReference, Player.ANIMLAYER_HUMAN_FULLBODY, 1.0f, 0.0f, 0.4f, 0.5f);
		MecanimUtility.BlendLayer(Player.Instance.HumanFormSet.AnimatorReference, Player.ANIMLAYER_HUMAN_WIELDLANTERN, 0.0f, 1.0f, 0.4f, 0.5f);
		IKUtility.BlendEffectorWeightLocked(gameObject, Player.Instance.IkContainer.Ik.solver.rightHandEffector, 0.0f, 0.6f, 0.4f, 0.5f, true, 1.5f);
		IKUtility.BlendChainWeightLocked(gameObject, Player.Instance.IkContainer.Ik.solver.rightArmChain, 0.0f, 1.0f, 0.4f, 0.5f);

		cameraMovement.Interrupt();
		CameraController.Instance.Set(startCameraLoc, exitTime);

		if (InteractionElement != null)
		{
			InteractionElement.HidePlate();
		}

		if (DirectionalAssist != null)
		{
			DirectionalAssist.Hide(0.5f);
		}
	}

	/// <summary>
	/// Player control comes back only here, at the end of Powerdown. The act plate returns only if
	/// the slider is still available.
	/// </summary>
	private void PowerdownExit(StateVisitor<ValueSlider> visitor)
	{
		CameraController.Instance.CurrentMode = CameraController.Mode.Automatic;
		CameraController.Instance.TakesInput = true;
		Player.Instance.MovementAllowed = true;
		Player.Instance.SneakingAllowed = true;
		Player.Instance.LanternAbility.Unlock();
		
		if (InteractionElement != null && Availability == InteractableTrigger.TriggerAvailability.Available)
		{
			InteractionElement.ShowPlate(Interaction.Act);
		}
	}

	/// <summary>
	/// Both-axis input sends the composite every frame, even at zero. A single axis is scaled by
	/// TimeManager.GlobalDeltaTime and sensitivity: raw 1, delta 0.02 and sensitivity 1 give 0.02,
	/// so value 0.5 becomes 0.52.
	/// </summary>
	private void RunningAct(StateVisitor<ValueSlider> visitor)
	{
		Vector2 composite = Vector2.zero;
		float horz = actionSet.InteractHorizontal.Value;
		float vert = actionSet.InteractVertical.Value;
		Vector2 comp = actionSet.InteractComposite.Value;
		if (Input == InputDirection.Both)
		{
			composite = comp;
			if (reverseInput)
			{
				composite *= -1;
			}

			SendComposite(composite);
		}
		else
		{
			float rawValue = 0;

			if (Input == InputDirection.Horizontal)
			{
				rawValue = horz;
			}
			else if (Input == InputDirection.Vertical)
			{
				rawValue = vert;
			}

			if (reverseInput)
			{
				rawValue *= -1;
			}

			float deltaValue = rawValue * TimeManager.GlobalDeltaTime * sensitivity;

			// Value mode sends only while the axis is off zero; Delta mode also sends zero deltas
			// when sendWhenZero is set.
			if (Output == OutputMode.Value)
			{
				if (rawValue < 0 || rawValue > 0)
				{
					SendValue(value + deltaValue);
				}
			}
			else if (Output == OutputMode.Delta)
			{
				if(sendWhenZero)
				{
					SendDelta(deltaValue);
				}
				else if(rawValue < 0 || rawValue > 0)
				{
					SendDelta(deltaValue);
				}
			}
		}
	}

	/// <summary>
	/// A final zero delta, so delta listeners don't keep acting on the last non-zero input.
	/// </summary>
	private void RunningExit(StateVisitor<ValueSlider> visitor)
	{
		if (Output == OutputMode.Delta)
		{
			SendDelta(0);
		}
	}
	
	/// <summary>
	/// Requests are ignored during Powerup and Powerdown. In Idle this queues a power-up, and in
	/// Running a power-down.
	/// </summary>
	public void StartInteract()
	{
		if (visitor.IsInState(IDLE_STATE))
		{
			PowerupTrigger = true;
		}
		else if (visitor.IsInState(RUNNING_STATE))
		{
			PowerdownTrigger = true;
		}
	}

	/// <summary>
	/// Stores the clamped value so later deltas build on it; e.g. 0.99 + 0.02 is sent as 1.
	/// </summary>
	private void SendValue(float newValue)
	{
		value = Mathf.Clamp01(newValue);
		onChanged.Invoke(new ValueSliderEventArgs(this, value));
	}

	private void SendDelta(float delta)
	{
		onChanged.Invoke(new ValueSliderEventArgs(this, delta));
	}

	private void SendComposite(Vector2 values)
	{
		onChanged.Invoke(new ValueSliderEventArgs(this, values));
	}

	/// <summary>
	/// Clamps a value typed in the inspector to the same 0 to 1 range.
	/// </summary>
	private void OnValidate()
	{
		value = Mathf.Clamp01(value);
	}

	private void OnDrawGizmosSelected()
	{
		if (CameraLocation != null)
		{
			CameraLocation.Draw();
		}
	}
}
