// Stand-in for Final IK (RootMotion): a limb chain of the full-body solver.
using System;

namespace RootMotion.FinalIK
{
	/// <summary>
	/// One limb of the full-body solver. Plain: it keeps its bend constraint's settings.
	/// </summary>
	[Serializable]
	public class FBIKChain
	{
		/// <summary>Keeps the limb bending in its own plane.</summary>
		public IKConstraintBend bendConstraint = new IKConstraintBend();
	}
}
