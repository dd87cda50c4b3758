// Stand-in for Behavior Designer: the tooltip attribute on task fields. It sits in the root
// namespace BehaviorDesigner (not BehaviorDesigner.Runtime.Tasks) so that task files inside
// BehaviorDesigner.* find it through their enclosing namespace, while global task files that import
// both UnityEngine and BehaviorDesigner.Runtime.Tasks see only UnityEngine's.
using System;

namespace BehaviorDesigner
{
	/// <summary>
	/// The editor's tooltip for a task field.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false)]
	public class TooltipAttribute : Attribute
	{
		public TooltipAttribute(string tooltip)
		{
		}
	}
}
