// Stand-in for the A* Pathfinding Project: the movement script for navmesh-like graphs.
using UnityEngine;

namespace Pathfinding
{
	/// <summary>
	/// An agent that follows paths it asks for. Plain: it keeps its settings and moves nothing; it
	/// turns only when asked to.
	/// </summary>
	public class RichAI : MonoBehaviour
	{
		/// <summary>Seconds between two path requests.</summary>
		public float repathRate = 0.5f;

		/// <summary>Degrees per second the agent turns.</summary>
		public float rotationSpeed = 360;

		/// <summary>
		/// Turns the agent about the Y axis towards the direction, by at most rotationSpeed degrees a
		/// second of this frame.
		/// </summary>
		protected void RotateTowards(Vector3 trotdir)
		{
			trotdir.y = 0;
			if (trotdir != Vector3.zero)
			{
				Vector3 trot = Quaternion.LookRotation(trotdir).eulerAngles;
				Vector3 eul = transform.rotation.eulerAngles;
				eul.y = Mathf.MoveTowardsAngle(eul.y, trot.y, rotationSpeed * Time.deltaTime);
				transform.rotation = Quaternion.Euler(eul);
			}
		}
	}
}
