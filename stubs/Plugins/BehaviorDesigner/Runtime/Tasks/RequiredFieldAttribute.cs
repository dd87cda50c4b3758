// Stand-in for Behavior Designer: the attribute marking a task field that must be set.
using System;

namespace BehaviorDesigner.Runtime.Tasks
{
	/// <summary>
	/// Marks a task field the editor requires to be set.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
	public class RequiredFieldAttribute : Attribute
	{
	}
}
