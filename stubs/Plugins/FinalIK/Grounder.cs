// Stand-in for Final IK (RootMotion): the base of the grounders (feet placed on uneven ground).
using UnityEngine;

namespace RootMotion.FinalIK
{
	/// <summary>
	/// Places a character's feet on the ground. Plain: it keeps its weight as set.
	/// </summary>
	public abstract class Grounder : MonoBehaviour
	{
		/// <summary>How strongly the grounding applies (0..1).</summary>
		public float weight = 1f;
	}
}
