/*
 * Runs the player's human form as a state. Enter restores human mass, drag and controller height,
 * announces the transformation, flashes both form materials, swaps the model and plays effects and
 * sound. Act feeds movement speeds into the human and lantern animators each frame. Collision
 * callbacks keep the stored ground and surface data up to date. Exit only flags the animator to
 * start the bird transformation.
 */
using WelviDex.Extensions;
using UnityEngine;

/// <summary>
/// Human form of the player.
/// </summary>
public sealed class PHumanState<T> : StateTemplate<T>
{
	private readonly Player player;
	/// <summary>
	/// Damped copy of horizontal speed, updated in Act and sent to the animators alongside the raw
	/// speed.
	/// </summary>
	private float smoothedHorizontalVelocity;
	/// <summary>
	/// Internal velocity state that Mathf.SmoothDamp carries between calls.
	/// </summary>
	private float animationDampVelocity;
	/// <summary>
	/// Scales the frame delta to get the SmoothDamp smoothing time, so at 0.016 s per frame the
	/// smoothing time is about 0.112 s.
	/// </summary>
	private float smoothRate = 7;


	public PHumanState(T data) : base(data)
	{
		player = GetData<Player>();
	}

	public override void Enter(StateVisitor<T> visitor, string[] args)
	{
		player.Characteristics.Mass = player.HumanFormSet.Characteristics.Mass;
		player.Characteristics.Drag = player.HumanFormSet.Characteristics.Drag;
		player.controllerTargetHeight = 1.6f;
		player.RaiseOnTransform(new Player.TransformEventArgs(player, Player.PlayerState.Human));

		Material bodyMaterial = player.HumanFormSet.BodyMaterial.GetMaterial();
		Material oldBodyMaterial = player.BirdFormSet.BodyMaterial.GetMaterial();

		// The bird and human materials each brighten from 0 to 2.5 emission over 0.5 s, hold for
		// 0.1 s, then fade back. The two run as separate coroutines, so they play at the same
		// time.
		if (bodyMaterial != null && oldBodyMaterial != null)
		{
			player.StartCoroutine(player.Chain(
				bodyMaterial.FadeMaterialEmission(0, 2.5f, 0.5f),
				Extensions.Wait(0.1f),
				bodyMaterial.FadeMaterialEmission(2.5f, 0, 0.5f)
			));

			player.StartCoroutine(player.Chain(
				oldBodyMaterial.FadeMaterialEmission(0, 2.5f, 0.5f),
				Extensions.Wait(0.1f),
				oldBodyMaterial.FadeMaterialEmission(2.5f, 0, 0.5f)
			));
		}
		player.Movement.UseGravity = true;
		player.StartCoroutine(player.ChangeModel(0.4f, player.HumanFormSet.ModelReference));
        if (player.SpawnEffects)
        {
            Singleton<ObjectPool>.Instance.GetObjectForType("playerTransformTrails", true, player.CachedTransform.position);
            GameObject tmp = Singleton<ObjectPool>.Instance.GetObjectForType("playerTransformParticles", true, player.CachedTransform.position);
            if (tmp != null)
            {
                tmp.GetComponent<FollowObject>().target = player.CachedTransform;
            }
        }
		// No transformation sound plays when this state is entered within the first second after a
		// level loads.
		if (Time.timeSinceLevelLoad > 1)
			DarkTonic.MasterAudio.MasterAudio.FireCustomEvent("playerTransform", player.CachedTransform, true);

	}

	public override void Exit(StateVisitor<T> visitor)
	{
		player.HumanFormSet.AnimatorReference.SetBool("transformToBird", true);
	}

	public override void Act(StateVisitor<T> visitor)
	{
		float xzVelocity = player.Velocity.Horizontal().magnitude;
		// The smoothing time is tied to the current frame delta, so the amount of damping changes
		// with frame rate.
		smoothedHorizontalVelocity = Mathf.SmoothDamp(smoothedHorizontalVelocity, xzVelocity, ref animationDampVelocity, smoothRate * TimeManager.GlobalDeltaTime);

		player.HumanFormSet.AnimatorReference.SetFloat("inputLength", player.Movement.inputRaw.magnitude);
		player.HumanFormSet.AnimatorReference.SetFloat("smoothedXZVelocity", smoothedHorizontalVelocity);
		player.HumanFormSet.AnimatorReference.SetFloat("xzVelocity", xzVelocity);
		player.HumanFormSet.AnimatorReference.SetFloat("yVelocity", player.Velocity.y);

		// The lantern animator is only updated while the lantern object is active in the
		// hierarchy.
		if (player.LanternWrapper.Lantern.gameObject.activeInHierarchy)
		{
			player.LanternWrapper.Lantern.AnimatorReference.SetFloat("xzVelocity", xzVelocity);
			player.LanternWrapper.Lantern.AnimatorReference.SetFloat("yVelocity", player.Velocity.y);
			player.LanternWrapper.Lantern.AnimatorReference.SetFloat("smoothedXZVelocity", smoothedHorizontalVelocity);
		}
	}

	public override void OnControllerColliderHit(ControllerColliderHit hit, StateVisitor<T> visitor)
	{
		// Only contacts whose normal has an upward component are treated as ground. Stored ground
		// data is replaced only when this contact faces more upward than the current GroundNormal.
		if (hit.normal.y > 0)
		{
			if (hit.normal.y > player.GroundNormal.y)
			{
				// The ray starts one unit out along the contact normal and points back at the
				// collider. Its hit gives the surface normal of this collider's face, which can
				// differ from the contact normal.
				Ray tmp = new Ray(hit.point + hit.normal, -hit.normal);
				RaycastHit normaltmp;
				hit.collider.Raycast(tmp, out normaltmp, 2);
				player.LastGroundedPosition = hit.point;
				player.GroundNormal = hit.normal;
				player.SurfaceNormal = normaltmp.normal;
				player.HitPoint = hit.point;
				player.SurfaceHitPoint = normaltmp.point;

				// A separate downward ray from the controller's centre, up to 2 units long,
				// records the normal of whatever lies directly beneath.
				tmp = new Ray(player.Collider.bounds.center, -player.CachedTransform.up);
				Physics.Raycast(tmp, out normaltmp, 2);
				player.NormalBelow = normaltmp.normal;
			}
		}
	}
}
