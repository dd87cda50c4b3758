// Stand-in for Dialoguer: raises the dialogue events on Dialoguer.events.
namespace DialoguerCore
{
	/// <summary>
	/// The dispatchers of the dialogue events; each raises its event on <c>Dialoguer.events</c>.
	/// </summary>
	public static class DialoguerEventManager
	{
		public static void dispatchOnStarted()
		{
			if (Dialoguer.events != null)
			{
				Dialoguer.events.RaiseStarted();
			}
		}

		public static void dispatchOnEnded()
		{
			if (Dialoguer.events != null)
			{
				Dialoguer.events.RaiseEnded();
			}
		}

		public static void dispatchOnSuddenlyEnded()
		{
			if (Dialoguer.events != null)
			{
				Dialoguer.events.RaiseInstantlyEnded();
			}
		}

		public static void dispatchOnTextPhase(IDialoguerTextData data)
		{
			if (Dialoguer.events != null)
			{
				Dialoguer.events.RaiseTextPhase(data);
			}
		}

		public static void dispatchOnWindowClose()
		{
			if (Dialoguer.events != null)
			{
				Dialoguer.events.RaiseWindowClose();
			}
		}

		public static void dispatchOnWaitStart()
		{
			if (Dialoguer.events != null)
			{
				Dialoguer.events.RaiseWaitStart();
			}
		}

		public static void dispatchOnWaitComplete()
		{
			if (Dialoguer.events != null)
			{
				Dialoguer.events.RaiseWaitComplete();
			}
		}

		public static void dispatchOnMessageEvent(string message, string metadata)
		{
			if (Dialoguer.events != null)
			{
				Dialoguer.events.RaiseMessageEvent(message, metadata);
			}
		}
	}
}
