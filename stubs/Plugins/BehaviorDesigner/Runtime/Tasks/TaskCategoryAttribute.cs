// Stand-in for Behavior Designer: the TaskCategory attribute on task classes.
using System;

namespace BehaviorDesigner.Runtime.Tasks
{
	/// <summary>
	/// The editor's category (menu path) of a task.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
	public class TaskCategoryAttribute : Attribute
	{
		public TaskCategoryAttribute(string category)
		{
		}
	}
}
