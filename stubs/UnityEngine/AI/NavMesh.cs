// Part of the engine stand-in (UnityEngine): NavMesh. There is no navigation mesh here, so every point counts as
// lying on it.
namespace UnityEngine.AI
{
	/// <summary>
	/// The scene's navigation mesh, as the game queries it.
	/// </summary>
	public static class NavMesh
	{
		/// <summary>The mask of every area.</summary>
		public const int AllAreas = -1;

		/// <summary>Finds the nearest point on the mesh within the distance: here the point itself.</summary>
		public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
		{
			hit = new NavMeshHit { position = sourcePosition };
			return true;
		}
	}
}
