// Stand-in for Final IK (RootMotion): the base of every IK solver.
using System;
using UnityEngine;

namespace RootMotion.FinalIK
{
	/// <summary>
	/// An IK solver's settings. Plain: it keeps its weights as set and moves no bones.
	/// </summary>
	[Serializable]
	public abstract class IKSolver
	{
		/// <summary>How strongly the solver pulls toward its goal (0..1).</summary>
		public float IKPositionWeight = 1f;

		/// <summary>Sets <see cref="IKPositionWeight"/>, clamped to 0..1.</summary>
		public void SetIKPositionWeight(float weight)
		{
			IKPositionWeight = Mathf.Clamp(weight, 0f, 1f);
		}
	}
}
