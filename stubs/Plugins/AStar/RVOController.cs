// Stand-in for the A* Pathfinding Project: local avoidance (RVO) for an agent.
using UnityEngine;

namespace Pathfinding.RVO
{
	/// <summary>
	/// Local avoidance for its object's agent. Plain: there are no other agents to avoid and nothing
	/// is moved, so a requested velocity has no effect.
	/// </summary>
	public class RVOController : MonoBehaviour
	{
		/// <summary>Asks the agent to move at <paramref name="vel"/> (zero stops it).</summary>
		public void Move(Vector3 vel)
		{
		}
	}
}
