// Stand-in for Dialoguer: a phase that waits (seconds, frames, or until the dialogue is continued).
using System.Collections;
using System.Collections.Generic;
using DialoguerEditor;
using UnityEngine;

namespace DialoguerCore
{
	/// <summary>
	/// Raises onWaitStart, waits (scaled seconds, frames, or for ContinueDialogue), then raises
	/// onWaitComplete and goes on through its first out.
	/// </summary>
	public class WaitPhase : AbstractDialoguePhase
	{
		public readonly DialogueEditorWaitTypes type;

		public readonly float duration;

		public WaitPhase(DialogueEditorWaitTypes type, float duration, List<int> outs)
			: base(outs)
		{
			this.type = type;
			this.duration = duration;
		}

		protected override void onStart()
		{
			DialoguerEventManager.dispatchOnWaitStart();
			state = PhaseState.Action;
		}

		protected override void onAction()
		{
			if (type != DialogueEditorWaitTypes.Continue)
			{
				DialoguerWaitRunner.Run(Wait());
			}
		}

		/// <summary>Only a wait for the player is ended by ContinueDialogue.</summary>
		public override void Continue(int outId)
		{
			if (type == DialogueEditorWaitTypes.Continue && state == PhaseState.Action)
			{
				Finish();
			}
		}

		private IEnumerator Wait()
		{
			if (type == DialogueEditorWaitTypes.Seconds)
			{
				yield return new WaitForSeconds(duration);
			}
			else
			{
				for (int i = 0; i < (int)duration; i++)
				{
					yield return null;
				}
			}

			// A dialogue ended meanwhile has stopped this phase.
			if (state == PhaseState.Action)
			{
				Finish();
			}
		}

		private void Finish()
		{
			DialoguerEventManager.dispatchOnWaitComplete();
			base.Continue(0);
		}

		public override string ToString()
		{
			return "Wait Phase\nType: " + type + "\nDuration: " + duration + "\n";
		}
	}
}
