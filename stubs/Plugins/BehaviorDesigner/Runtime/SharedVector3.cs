// Stand-in for Behavior Designer: the shared variable holding a Vector3.
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
	/// <summary>
	/// A shared variable holding a Vector3.
	/// </summary>
	[Serializable]
	public class SharedVector3 : SharedVariable<Vector3>
	{
		public static implicit operator SharedVector3(Vector3 value)
		{
			SharedVector3 variable = new SharedVector3();
			variable.mValue = value;
			return variable;
		}
	}
}
