// Stand-in for Behavior Designer: the TaskDescription attribute on task classes.
using System;

namespace BehaviorDesigner.Runtime.Tasks
{
	/// <summary>
	/// The editor's description of a task.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
	public class TaskDescriptionAttribute : Attribute
	{
		public TaskDescriptionAttribute(string description)
		{
		}
	}
}
