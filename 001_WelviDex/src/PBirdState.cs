/*
 * Drives the player's bird form inside a StateTemplate machine. Enter swaps mass and drag to the
 * bird set, hides the lantern, raises the transform event and starts timed coroutines for emission
 * fades, animation layer blends, the model swap and a state-change lock. Act turns bank and
 * steering input into smoothed animator parameters and wing-layer weights each frame, Exit queues
 * the human transform-back animation, and any controller hit switches to Freefalling.
 */
using WelviDex.Extensions;
using UnityEngine;

public sealed class PBirdState<T> : StateTemplate<T>
{
	private readonly Player player;
	/// <summary>
	/// Smoothed steering value fed to the animator; it is not reset in Enter, so it carries over
	/// between visits.
	/// </summary>
	private float birdRotation;
	private float leftBrakeValue;
	private float rightBrakeValue;
	/// <summary>
	/// These rates times the frame time are Lerp factors in Act: at 5 and a 0.02 s frame, each
	/// value moves 10% of the way to its target per frame.
	/// </summary>
	private float rotationSpeed = 5f;
	private float breakFeedbackSpeed = 5f;

	public PBirdState(T data)
		: base(data)
	{
		player = GetData<Player>();
	}

	public override void Enter(StateVisitor<T> visitor, string[] args)
	{
		player.Characteristics.Mass = player.BirdFormSet.Characteristics.Mass;
		player.Characteristics.Drag = player.BirdFormSet.Characteristics.Drag;
		player.LanternWrapper.Hide();
		player.controllerTargetHeight = 0f;
		player.RaiseOnTransform(new Player.TransformEventArgs(player, Player.PlayerState.Bird));
		Material humanMaterial = player.HumanFormSet.BodyMaterial.GetMaterial();
		Material birdMaterial = player.BirdFormSet.BodyMaterial.GetMaterial();
		// Both materials must exist; each then gets two chained emission fades around a 0.1 s
		// pause, run as coroutines on the player.
		if (humanMaterial != null && birdMaterial != null)
		{
			player.StartCoroutine(player.Chain(humanMaterial.FadeMaterialEmission(0f, 2.5f, 0.5f), Extensions.Wait(0.1f), humanMaterial.FadeMaterialEmission(2.5f, 0f, 0.5f)));
			player.StartCoroutine(player.Chain(birdMaterial.FadeMaterialEmission(0f, 2.5f, 0.5f), Extensions.Wait(0.1f), birdMaterial.FadeMaterialEmission(2.5f, 0f, 0.5f)));
		}
		// With no horizontal speed, the player is stepped forward by one frame's worth of its
		// facing direction, so bird flight starts with some motion.
		if (player.Velocity.Horizontal() == Vector3.zero)
		{
			Vector3 nudge = player.CachedTransform.forward * TimeManager.GlobalDeltaTime;
			player.Controller.Move(nudge);
			player.Movement.Velocity = nudge;
		}
		// Skips LookRotation on a zero vector, which has no direction to face.
		if (player.Velocity != Vector3.zero)
		{
			player.CachedTransform.rotation = Quaternion.LookRotation(player.Velocity);
		}
		// Timeline after entry: at 0.3 s the transform layer blends in over 0.1 s and plays the
		// entry clip, then 0.4 s later it blends out over 0.4 s.
		player.StartCoroutine(player.Chain(Extensions.Wait(0.3f), Extensions.Action(delegate
		{
			MecanimUtility.BlendLayer(player.BirdFormSet.AnimatorReference, Player.ANIMLAYER_BIRD_TRANSFORM, 0f, 1f, 0.1f);
			player.BirdFormSet.AnimatorReference.Play("Enter bird form", Player.ANIMLAYER_BIRD_TRANSFORM);
		}), Extensions.Wait(0.4f), Extensions.Action(delegate
		{
			MecanimUtility.BlendLayer(player.BirdFormSet.AnimatorReference, Player.ANIMLAYER_BIRD_TRANSFORM, 1f, 0f, 0.4f);
		})));
		player.StartCoroutine(player.ChangeModel(0.4f, player.BirdFormSet.ModelReference));
		// State changes are blocked now and re-allowed by a coroutine after 0.8 s, so guards that
		// check ChangeStateAllowed stay false meanwhile.
		player.AllowChangeOfState(false);
		player.StartCoroutine(player.AllowChangeOfState(0.8f, true));
		if (player.SpawnEffects)
		{
			Singleton<ObjectPool>.Instance.GetObjectForType("playerTransformTrails", true, player.CachedTransform.position);
			GameObject gameObject = Singleton<ObjectPool>.Instance.GetObjectForType("playerTransformParticles", true, player.CachedTransform.position);
			// The pool may return null, so the follow target is set only when an object came back.
			if (gameObject != null)
			{
				gameObject.GetComponent<FollowObject>().target = player.CachedTransform;
			}
		}
	}

	public override void Exit(StateVisitor<T> visitor)
	{
		player.HumanFormSet.AnimatorReference.SetBool("transformToBird", false);
		player.TransformBirdAnimationRoutine = MecanimUtility.PlayAnimationWithDelay(player.HumanFormSet.AnimatorReference, "TransformFromBird", Player.ANIMLAYER_HUMAN_INAIR, 0.4f);
		player.StartCoroutine(player.Chain(Extensions.Action(delegate
		{
			MecanimUtility.BlendLayer(player.BirdFormSet.AnimatorReference, Player.ANIMLAYER_BIRD_TRANSFORM, 0f, 1f, 0.2f);
			player.BirdFormSet.AnimatorReference.Play("Exit bird form", Player.ANIMLAYER_BIRD_TRANSFORM);
		}), Extensions.Wait(0.2f), Extensions.Action(delegate
		{
			MecanimUtility.BlendLayer(player.BirdFormSet.AnimatorReference, Player.ANIMLAYER_BIRD_TRANSFORM, 1f, 0f, 0.2f);
		})));
	}

	public override void Act(StateVisitor<T> visitor)
	{
		float bankLeft = player.BankLeftAbility.Value;
		float bankRight = player.BankRightAbility.Value;
		float x = player.MoveAbility.Value.x;
		// The target is x plus half the difference of the bank values: with x 0, right bank 1 and
		// left bank 0 it is 0 + 1 - 0.5 = 0.5.
		birdRotation = Mathf.Lerp(birdRotation, x + (bankRight + 1f) * 0.5f - (bankLeft + 1f) * 0.5f, rotationSpeed * TimeManager.GlobalDeltaTime);
		player.BirdFormSet.AnimatorReference.SetFloat("horizontalInput", birdRotation);
		player.BirdFormSet.AnimatorReference.SetFloat("normalizedVerticalVelocity", player.Movement.Velocity.normalized.y);
		leftBrakeValue = Mathf.Lerp(leftBrakeValue, bankLeft, breakFeedbackSpeed * TimeManager.GlobalDeltaTime);
		rightBrakeValue = Mathf.Lerp(rightBrakeValue, bankRight, breakFeedbackSpeed * TimeManager.GlobalDeltaTime);
		player.BirdFormSet.AnimatorReference.SetLayerWeight(Player.ANIMLAYER_BIRD_RIGHTWING, rightBrakeValue);
		player.BirdFormSet.AnimatorReference.SetLayerWeight(Player.ANIMLAYER_BIRD_LEFTWING, leftBrakeValue);
	}

	public override void OnControllerColliderHit(ControllerColliderHit hit, StateVisitor<T> visitor)
	{
		visitor.ChangeState("Freefalling");
	}
}
