// Stand-in for Final IK (RootMotion): an effector of the full-body solver.
using System;
using UnityEngine;

namespace RootMotion.FinalIK
{
	/// <summary>
	/// Pulls one end of a limb toward a position and rotation. Plain: it keeps what is set.
	/// </summary>
	[Serializable]
	public class IKEffector
	{
		/// <summary>The transform the effector follows (none: its own position).</summary>
		public Transform target;

		/// <summary>How strongly the position is reached (0..1).</summary>
		public float positionWeight;

		/// <summary>How strongly the rotation is reached (0..1).</summary>
		public float rotationWeight;
	}
}
