// Stand-in for Final IK (RootMotion): the full-body solver of a biped.
using System;

namespace RootMotion.FinalIK
{
	/// <summary>
	/// The full-body solver of a biped: its limbs' effectors and chains. Plain: it keeps their
	/// settings and moves no bones.
	/// </summary>
	[Serializable]
	public class IKSolverFullBodyBiped : IKSolver
	{
		/// <summary>The right hand's effector.</summary>
		public IKEffector rightHandEffector = new IKEffector();

		/// <summary>The right arm's chain.</summary>
		public FBIKChain rightArmChain = new FBIKChain();
	}
}
