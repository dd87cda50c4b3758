// Stand-in for Behavior Designer: the shared variable holding a string.
using System;

namespace BehaviorDesigner.Runtime
{
	/// <summary>
	/// A shared variable holding a string.
	/// </summary>
	[Serializable]
	public class SharedString : SharedVariable<string>
	{
		public static implicit operator SharedString(string value)
		{
			SharedString variable = new SharedString();
			variable.mValue = value;
			return variable;
		}
	}
}
