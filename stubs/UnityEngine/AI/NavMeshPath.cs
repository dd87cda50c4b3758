// Part of the engine stand-in (UnityEngine): NavMeshPath, a path that NavMeshAgent.CalculatePath fills.
namespace UnityEngine.AI
{
	/// <summary>
	/// A navigation path: its corners and whether it reaches the target. Navigation meshes compute nothing
	/// here, so a calculated path is the straight line from the agent to the target.
	/// </summary>
	public sealed class NavMeshPath
	{
		private Vector3[] m_Corners = new Vector3[0];
		private NavMeshPathStatus m_Status = NavMeshPathStatus.PathInvalid;

		/// <summary>Whether the path reaches its target.</summary>
		public NavMeshPathStatus status
		{
			get { return m_Status; }
		}

		/// <summary>Fills the path.</summary>
		internal void Set(Vector3[] corners, NavMeshPathStatus status)
		{
			m_Corners = corners;
			m_Status = status;
		}
	}
}
