// Stand-in for Dialoguer: the base of every dialogue phase, with its life states.
using System.Collections.Generic;
using UnityEngine;

namespace DialoguerCore
{
	/// <summary>Where a phase is in its life.</summary>
	public enum PhaseState
	{
		Inactive,
		Start,
		Action,
		Complete
	}

	/// <summary>Handles the end of a phase; <paramref name="nextPhaseId"/> is the phase to go on with (-1: none).</summary>
	public delegate void PhaseCompleteHandler(int nextPhaseId);

	/// <summary>
	/// One step of a dialogue. Setting <see cref="state"/> runs the matching step (onStart, onAction,
	/// onComplete); completing raises <see cref="onPhaseComplete"/> with the out chosen by
	/// <see cref="Continue"/>. Phases that need the player (text) do nothing on start and wait for
	/// Continue; the others do their work in onStart and continue themselves.
	/// </summary>
	public abstract class AbstractDialoguePhase
	{
		/// <summary>The phase each out leads to (-1: the dialogue ends); null for a phase without outs.</summary>
		public readonly int[] outs;

		/// <summary>The local variables of the running dialogue.</summary>
		protected DialoguerVariables localVariables;

		/// <summary>The phase that the last Continue chose.</summary>
		protected int nextPhaseId = -1;

		private PhaseState phaseState = PhaseState.Inactive;

		protected AbstractDialoguePhase(List<int> outs)
		{
			this.outs = outs == null ? null : outs.ToArray();
		}

		/// <summary>Raised when the phase completes, with the phase to go on with.</summary>
		public event PhaseCompleteHandler onPhaseComplete;

		public PhaseState state
		{
			get
			{
				return phaseState;
			}

			protected set
			{
				if (phaseState == value)
				{
					return;
				}

				phaseState = value;
				switch (value)
				{
					case PhaseState.Start:
						onStart();
						break;
					case PhaseState.Action:
						onAction();
						break;
					case PhaseState.Complete:
						onComplete();
						break;
				}
			}
		}

		/// <summary>Starts the phase with the running dialogue's local variables.</summary>
		public void Start(DialoguerVariables localVars)
		{
			localVariables = localVars;
			nextPhaseId = -1;
			phaseState = PhaseState.Inactive;
			state = PhaseState.Start;
		}

		/// <summary>Goes on through the out <paramref name="outId"/> and completes; a phase without outs leads nowhere.</summary>
		public virtual void Continue(int outId)
		{
			if (outs == null || outs.Length == 0)
			{
				nextPhaseId = -1;
			}
			else if (outId < 0 || outId >= outs.Length)
			{
				Debug.LogWarning("Dialoguer: " + GetType().Name + " has no out " + outId + "; the dialogue ends.");
				nextPhaseId = -1;
			}
			else
			{
				nextPhaseId = outs[outId];
			}

			state = PhaseState.Complete;
		}

		/// <summary>Forgets every listener of <see cref="onPhaseComplete"/>.</summary>
		public void resetEvents()
		{
			onPhaseComplete = null;
		}

		/// <summary>Stops the phase without completing it (its dialogue was ended or left).</summary>
		internal void Stop()
		{
			resetEvents();
			phaseState = PhaseState.Inactive;
		}

		protected virtual void onStart()
		{
		}

		protected virtual void onAction()
		{
		}

		protected virtual void onComplete()
		{
			PhaseCompleteHandler handler = onPhaseComplete;
			if (handler != null)
			{
				handler(nextPhaseId);
			}
		}
	}
}
