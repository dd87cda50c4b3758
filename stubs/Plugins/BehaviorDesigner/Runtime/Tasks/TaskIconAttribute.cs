// Stand-in for Behavior Designer: the TaskIcon attribute on task classes.
using System;

namespace BehaviorDesigner.Runtime.Tasks
{
	/// <summary>
	/// The editor's icon of a task.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
	public class TaskIconAttribute : Attribute
	{
		public TaskIconAttribute(string iconPath)
		{
		}
	}
}
