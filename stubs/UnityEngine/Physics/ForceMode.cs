// Part of the engine stand-in (UnityEngine): ForceMode, how Rigidbody.AddForce and AddTorque apply their amount.
namespace UnityEngine
{
	/// <summary>
	/// How a force is applied: over the step and by mass (Force), over the step (Acceleration), at once and by
	/// mass (Impulse), or at once (VelocityChange).
	/// </summary>
	public enum ForceMode
	{
		Force = 0,
		Acceleration = 5,
		Impulse = 1,
		VelocityChange = 2
	}
}
