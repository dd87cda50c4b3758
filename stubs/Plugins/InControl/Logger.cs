// Stand-in for InControl: InControl's own log, which hands each message to its listeners.
using System;

namespace InControl
{
	/// <summary>
	/// InControl's log: each message goes to <see cref="OnLogMessage"/>.
	/// </summary>
	public static class Logger
	{
		public static event Action<LogMessage> OnLogMessage;

		public static void LogError(string text)
		{
			Send(text, LogMessageType.Error);
		}

		private static void Send(string text, LogMessageType type)
		{
			Action<LogMessage> handler = OnLogMessage;
			if (handler != null)
			{
				LogMessage message = new LogMessage();
				message.text = text;
				message.type = type;
				handler(message);
			}
		}
	}
}
