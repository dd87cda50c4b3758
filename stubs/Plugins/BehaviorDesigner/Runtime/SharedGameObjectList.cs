// Stand-in for Behavior Designer: the shared variable holding a list of game objects.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
	/// <summary>
	/// A shared variable holding a list of game objects.
	/// </summary>
	[Serializable]
	public class SharedGameObjectList : SharedVariable<List<GameObject>>
	{
	}
}
