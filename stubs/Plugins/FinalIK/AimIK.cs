// Stand-in for Final IK (RootMotion): the aim IK component.
using UnityEngine;

namespace RootMotion.FinalIK
{
	/// <summary>
	/// Aims a bone chain at a target. Plain: its solver keeps the settings; no bones move.
	/// </summary>
	public class AimIK : MonoBehaviour
	{
		/// <summary>The aim solver.</summary>
		public IKSolverAim solver = new IKSolverAim();

		/// <summary>The solver, as the base type every IK component answers with.</summary>
		public IKSolver GetIKSolver()
		{
			return solver;
		}
	}
}
