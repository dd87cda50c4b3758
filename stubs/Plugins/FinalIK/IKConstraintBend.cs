// Stand-in for Final IK (RootMotion): the bend constraint of a three-bone limb.
using System;

namespace RootMotion.FinalIK
{
	/// <summary>
	/// Keeps a limb bending toward a goal direction. Plain: it keeps its weight as set.
	/// </summary>
	[Serializable]
	public class IKConstraintBend
	{
		/// <summary>How strongly the bend direction is kept (0..1).</summary>
		public float weight = 1f;
	}
}
