// Stand-in for Behavior Designer: the base of action tasks.
namespace BehaviorDesigner.Runtime.Tasks
{
	/// <summary>
	/// A task that acts on the world (it reports Running while it works).
	/// </summary>
	public abstract class Action : Task
	{
	}
}
