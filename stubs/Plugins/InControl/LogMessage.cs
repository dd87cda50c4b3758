// Stand-in for InControl: one message of InControl's own log.
namespace InControl
{
	/// <summary>
	/// One message of InControl's log: its text and level.
	/// </summary>
	public struct LogMessage
	{
		public string text;

		public LogMessageType type;
	}
}
