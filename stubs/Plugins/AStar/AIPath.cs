// Stand-in for the A* Pathfinding Project: the movement script for grid and point graphs.
using UnityEngine;

namespace Pathfinding
{
	/// <summary>
	/// An agent that asks for paths and follows them. Plain: it keeps its settings and
	/// moves nothing.
	/// </summary>
	public class AIPath : MonoBehaviour
	{
		/// <summary>Whether the agent asks for new paths.</summary>
		public bool canSearch = true;

		/// <summary>Whether the agent moves along its path.</summary>
		public bool canMove = true;
	}
}
