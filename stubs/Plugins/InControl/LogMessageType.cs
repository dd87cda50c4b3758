// Stand-in for InControl: the levels of InControl's own log.
namespace InControl
{
	/// <summary>
	/// The level of a message of InControl's log.
	/// </summary>
	public enum LogMessageType
	{
		Warning,
		Error
	}
}
