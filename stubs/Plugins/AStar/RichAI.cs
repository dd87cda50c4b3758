// Stand-in for the A* Pathfinding Project: the movement script for navmesh-like graphs.
using UnityEngine;

namespace Pathfinding
{
	/// <summary>
	/// An agent that follows paths it asks for. Plain: it keeps its settings and moves nothing.
	/// </summary>
	public class RichAI : MonoBehaviour
	{
		/// <summary>Seconds between two path requests.</summary>
		public float repathRate = 0.5f;
	}
}
