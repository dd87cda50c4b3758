// Stand-in for the A* Pathfinding Project: the movement script for grid and point graphs.
using UnityEngine;

namespace Pathfinding
{
	/// <summary>
	/// An agent that asks for paths to its target and follows them. Plain: it keeps its settings and
	/// moves nothing.
	/// </summary>
	public class AIPath : MonoBehaviour
	{
		/// <summary>What the agent moves towards.</summary>
		public Transform target;

		/// <summary>Whether the agent asks for new paths.</summary>
		public bool canSearch = true;

		/// <summary>Whether the agent moves along its path.</summary>
		public bool canMove = true;

		/// <summary>Seconds between two path requests.</summary>
		public float repathRate = 0.5f;

		/// <summary>Top speed in world units per second.</summary>
		public float speed = 3;
	}
}
