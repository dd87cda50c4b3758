// Part of the engine stand-in (UnityEngine): NavMeshHit, the result of a navigation mesh query.
namespace UnityEngine.AI
{
	/// <summary>
	/// Where a navigation mesh query found its point.
	/// </summary>
	public struct NavMeshHit
	{
		/// <summary>The point found.</summary>
		public Vector3 position { get; set; }
	}
}
