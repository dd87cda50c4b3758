// Stand-in for Final IK (RootMotion): the solver that aims a bone chain at a target.
using System;
using UnityEngine;

namespace RootMotion.FinalIK
{
	/// <summary>
	/// Aims its bone chain at <see cref="target"/>. Plain: it keeps the target and weight.
	/// </summary>
	[Serializable]
	public class IKSolverAim : IKSolver
	{
		/// <summary>What to aim at (none: the solver's own goal position).</summary>
		public Transform target;
	}
}
