// Stand-in for Behavior Designer: the shared variable holding a color.
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
	/// <summary>
	/// A shared variable holding a color.
	/// </summary>
	[Serializable]
	public class SharedColor : SharedVariable<Color>
	{
		public static implicit operator SharedColor(Color value)
		{
			SharedColor variable = new SharedColor();
			variable.mValue = value;
			return variable;
		}
	}
}
