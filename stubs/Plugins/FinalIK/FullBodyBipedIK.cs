// Stand-in for Final IK (RootMotion): the full-body biped IK component.
using UnityEngine;

namespace RootMotion.FinalIK
{
	/// <summary>
	/// Full-body IK for a biped character. Plain: its solver keeps the settings; no bones move.
	/// </summary>
	public class FullBodyBipedIK : MonoBehaviour
	{
		/// <summary>The full-body solver.</summary>
		public IKSolverFullBodyBiped solver = new IKSolverFullBodyBiped();
	}
}
