/*
 * Makes the rigidbody kinematic once it falls asleep. It also keeps a one-second pickup cooldown,
 * checked when the player presses InControl Action3 while grounded inside this trigger.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class HoldableObject : MonoBehaviour
{
	private void Start()
	{
		this.pickupCooldown = new Timer(1f);
	}

	private void Update()
	{
		if (base.GetComponent<Rigidbody>().IsSleeping())
		{
			// Nothing in this class sets isKinematic back to false, so after sleeping the object
			// no longer reacts to physics forces.
			base.GetComponent<Rigidbody>().isKinematic = true;
		}
	}

	public void ResetPickupCooldown()
	{
		this.pickupCooldown.Reset();
	}

	private void OnTriggerStay(Collider other)
	{
		Player player = other.GetComponent<Player>();
		if (player != null)
		{
			InControl.InputDevice activeDevice = InControl.InputManager.ActiveDevice;
			if (activeDevice.Action3.WasPressed && player.Grounded)
			{
				// The cooldown is checked only after both grounded tests pass, so a press made
				// while airborne does not count against it.
				if (player.IsGrounded() && this.pickupCooldown.ResetIfDone())
				{
					Vector3 toObject = base.transform.position - player.transform.position;
					Vector3 forward = player.transform.forward;
					// Both vectors are flattened to the horizontal plane, so height differences
					// are ignored.
					toObject.y = 0f;
					forward.y = 0f;
				}
			}
		}
	}
	
	private Timer pickupCooldown;
}
