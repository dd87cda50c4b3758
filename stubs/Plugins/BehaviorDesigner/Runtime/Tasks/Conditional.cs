// Stand-in for Behavior Designer: the base of conditional tasks.
namespace BehaviorDesigner.Runtime.Tasks
{
	/// <summary>
	/// A task that checks a condition (it reports Success or Failure).
	/// </summary>
	public abstract class Conditional : Task
	{
	}
}
