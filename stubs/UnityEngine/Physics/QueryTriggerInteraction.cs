// Part of the engine stand-in (UnityEngine): QueryTriggerInteraction, whether a physics query hits triggers.
namespace UnityEngine
{
	/// <summary>
	/// Whether a raycast, cast or overlap hits trigger colliders: as the global setting, never or always.
	/// </summary>
	public enum QueryTriggerInteraction
	{
		UseGlobal = 0,
		Ignore = 1,
		Collide = 2
	}
}
