// Stand-in for Behavior Designer: the shared variable holding a game object.
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
	/// <summary>
	/// A shared variable holding a game object.
	/// </summary>
	[Serializable]
	public class SharedGameObject : SharedVariable<GameObject>
	{
	}
}
