// Stand-in for Behavior Designer: the status a task reports.
namespace BehaviorDesigner.Runtime.Tasks
{
	/// <summary>
	/// What a task reports from OnUpdate: still running, or done with success or failure.
	/// </summary>
	public enum TaskStatus
	{
		Inactive,
		Failure,
		Success,
		Running
	}
}
