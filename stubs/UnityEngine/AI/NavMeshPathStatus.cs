// Part of the engine stand-in (UnityEngine): NavMeshPathStatus, whether a navigation path reaches its target.
namespace UnityEngine.AI
{
	/// <summary>
	/// Whether a path reaches its target (complete), ends short of it (partial), or is invalid.
	/// </summary>
	public enum NavMeshPathStatus
	{
		PathComplete = 0,
		PathPartial = 1,
		PathInvalid = 2
	}
}
