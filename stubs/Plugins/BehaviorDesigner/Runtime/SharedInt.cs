// Stand-in for Behavior Designer: the shared variable holding an int.
using System;

namespace BehaviorDesigner.Runtime
{
	/// <summary>
	/// A shared variable holding an int.
	/// </summary>
	[Serializable]
	public class SharedInt : SharedVariable<int>
	{
		public static implicit operator SharedInt(int value)
		{
			SharedInt variable = new SharedInt();
			variable.mValue = value;
			return variable;
		}
	}
}
