// Stand-in for Behavior Designer: the shared variable holding a float.
using System;

namespace BehaviorDesigner.Runtime
{
	/// <summary>
	/// A shared variable holding a float.
	/// </summary>
	[Serializable]
	public class SharedFloat : SharedVariable<float>
	{
		public static implicit operator SharedFloat(float value)
		{
			SharedFloat variable = new SharedFloat();
			variable.mValue = value;
			return variable;
		}
	}
}
