// Stand-in for Behavior Designer: the shared variable holding a material.
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
	/// <summary>
	/// A shared variable holding a material.
	/// </summary>
	[Serializable]
	public class SharedMaterial : SharedVariable<Material>
	{
	}
}
