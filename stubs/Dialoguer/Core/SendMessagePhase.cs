// Stand-in for Dialoguer: a phase that sends a message to the dialogue's listeners.
using System.Collections.Generic;

namespace DialoguerCore
{
	/// <summary>
	/// Raises onMessageEvent with its message and metadata, then goes on through its first out.
	/// </summary>
	public class SendMessagePhase : AbstractDialoguePhase
	{
		public readonly string message;

		public readonly string metadata;

		public SendMessagePhase(string message, string metadata, List<int> outs)
			: base(outs)
		{
			this.message = message;
			this.metadata = metadata;
		}

		protected override void onStart()
		{
			DialoguerEventManager.dispatchOnMessageEvent(message, metadata);
			Continue(0);
		}

		public override string ToString()
		{
			return "Send Message Phase\nMessage: " + message + "\nMetadata: " + metadata + "\n";
		}
	}
}
