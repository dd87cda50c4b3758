// Stand-in for Behavior Designer: the shared variable holding a bool.
using System;

namespace BehaviorDesigner.Runtime
{
	/// <summary>
	/// A shared variable holding a bool.
	/// </summary>
	[Serializable]
	public class SharedBool : SharedVariable<bool>
	{
	}
}
