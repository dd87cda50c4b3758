// Stand-in for Behavior Designer: the shared variable holding a transform.
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
	/// <summary>
	/// A shared variable holding a transform.
	/// </summary>
	[Serializable]
	public class SharedTransform : SharedVariable<Transform>
	{
		public static implicit operator SharedTransform(Transform value)
		{
			SharedTransform variable = new SharedTransform();
			variable.mValue = value;
			return variable;
		}
	}
}
