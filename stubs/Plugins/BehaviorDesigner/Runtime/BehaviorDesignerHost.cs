// Stand-in for Behavior Designer: THE HOST'S CONTROLS. The members only the host (host/) and tests
// call: there are no tree assets, so they build a tree's root sequence here. The game's own code
// never calls these.
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime
{
	/// <summary>
	/// The host's side of the Behavior Designer stand-in.
	/// </summary>
	public static class BehaviorDesignerHost
	{
		/// <summary>
		/// Gives the tree its root sequence: the tasks run in order, and the sequence starts over when
		/// it ends or a task fails. A task field holding a shared variable with IsShared and a Name is
		/// bound, when the tree starts, to the tree's variable of that name (the first such field
		/// supplies it if the tree has none).
		/// </summary>
		public static void SetTasks(this Behavior behavior, params Task[] tasks)
		{
			behavior.SetRootTasks(tasks);
		}
	}
}
