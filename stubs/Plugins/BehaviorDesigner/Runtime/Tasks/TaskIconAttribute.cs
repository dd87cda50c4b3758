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
		private readonly string iconPath;

		public TaskIconAttribute(string iconPath)
		{
			this.iconPath = iconPath;
		}

		public string IconPath
		{
			get { return iconPath; }
		}
	}
}
