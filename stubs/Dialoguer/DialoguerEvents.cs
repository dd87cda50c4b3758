// Stand-in for Dialoguer: the events a running dialogue raises, and their handler types.
using DialoguerCore.Events;

namespace DialoguerCore.Events
{
	/// <summary>Handles an event without data (started, ended, window closed, wait).</summary>
	public delegate void DialoguerEventHandler();

	/// <summary>Handles the start of a text phase.</summary>
	public delegate void TextPhaseHandler(IDialoguerTextData data);

	/// <summary>Handles a message a dialogue sends.</summary>
	public delegate void MessageEventHandler(string message, string metadata);
}

/// <summary>
/// The events of the dialogue system (<c>Dialoguer.events</c>), raised through DialoguerEventManager.
/// </summary>
public class DialoguerEvents
{
	/// <summary>A dialogue has started.</summary>
	public event DialoguerEventHandler onStarted;

	/// <summary>A dialogue has reached its end.</summary>
	public event DialoguerEventHandler onEnded;

	/// <summary>A dialogue was ended before its end (EndDialogue, or another dialogue started).</summary>
	public event DialoguerEventHandler onInstantlyEnded;

	/// <summary>A text phase begins: show its text and wait for ContinueDialogue.</summary>
	public event TextPhaseHandler onTextPhase;

	/// <summary>The dialogue window is to close.</summary>
	public event DialoguerEventHandler onWindowClose;

	/// <summary>A wait phase begins.</summary>
	public event DialoguerEventHandler onWaitStart;

	/// <summary>A wait phase is over.</summary>
	public event DialoguerEventHandler onWaitComplete;

	/// <summary>A send-message phase sent its message.</summary>
	public event MessageEventHandler onMessageEvent;

	internal void RaiseStarted()
	{
		Raise(onStarted);
	}

	internal void RaiseEnded()
	{
		Raise(onEnded);
	}

	internal void RaiseInstantlyEnded()
	{
		Raise(onInstantlyEnded);
	}

	internal void RaiseWindowClose()
	{
		Raise(onWindowClose);
	}

	internal void RaiseWaitStart()
	{
		Raise(onWaitStart);
	}

	internal void RaiseWaitComplete()
	{
		Raise(onWaitComplete);
	}

	internal void RaiseTextPhase(IDialoguerTextData data)
	{
		TextPhaseHandler handler = onTextPhase;
		if (handler != null)
		{
			handler(data);
		}
	}

	internal void RaiseMessageEvent(string message, string metadata)
	{
		MessageEventHandler handler = onMessageEvent;
		if (handler != null)
		{
			handler(message, metadata);
		}
	}

	private static void Raise(DialoguerEventHandler handler)
	{
		if (handler != null)
		{
			handler();
		}
	}
}
