/*
 * Objectives carry a tutorial part, a status, start and completion times, and caller-supplied
 * callbacks. Start marks the objective Running and calls OnStart, and Complete marks it Completed
 * and calls OnEnd. The staggered subclass instead runs OnEnd through a DelayedAction coroutine
 * hosted on the player, endDelay after completion, so the player's object must stay active for the
 * end action to run.
 */
using UnityEngine;
using System;

public class StaggeredTutorialObjective : TutorialObjective {

	private float startDelay = 1.0f;
	private float endDelay = 1.0f;

	private Coroutine startRoutine;
	private Coroutine endRoutine;

	public StaggeredTutorialObjective(Tutorial.TutorialPart part, Action<Player> onStart, Action<Player> onEnd, float startDelay, float endDelay) : base (part, onStart, onEnd) {
		this.startDelay = startDelay;
		this.endDelay = endDelay;
	}

	public override void Start(Player player) {
		Status = ObjectiveStatus.Running;
		StartTime = Time.time;
		if (OnStart != null) {
			OnStart(player);
		}
	}

	public override void Complete(Player player) {
		if (startRoutine != null) {
			player.StopCoroutine (startRoutine);
		}

		Status = ObjectiveStatus.Completed;
		CompletionTime = Time.time;
		// Hosted on the player rather than the Tutorial, so the end action can still run after the
		// Tutorial object has been destroyed.
		endRoutine = player.StartCoroutine (
			Extensions.DelayedAction (endDelay,
			                          () => {
				if (OnEnd != null) {
					OnEnd (player);
				}
			})
			);
	}


}

public class TutorialObjective {

	public enum ObjectiveStatus {
		NotStarted = 0,
		Running = 1,
		Completed = 2
	};

	private ObjectiveStatus status;
	public ObjectiveStatus Status { get { return status; } set { status = value; } }

	public Action<Player> OnStart { get; protected set; }
	public Action<Player> OnEnd { get; protected set; }

	public bool IsCompleted { get { return Status == ObjectiveStatus.Completed; } }
	public float StartTime { get; protected set; }
	public float CompletionTime { get; protected set; }

	private Tutorial.TutorialPart part;
	public Tutorial.TutorialPart Part { get { return part; } }

	public TutorialObjective(Tutorial.TutorialPart part, Action<Player> onStart, Action<Player> onEnd) {
		this.part = part;

		OnStart = onStart;
		OnEnd = onEnd;
	}

	/// <summary>
	/// Leaves part at its default value, Move, and both callbacks null.
	/// </summary>
	protected TutorialObjective() {

	}

	public virtual void Start(Player player) {
		Status = ObjectiveStatus.Running;
		StartTime = Time.time;
		if (OnStart != null) {
			OnStart(player);
		}
	}

	public virtual void Complete(Player player) {
		Status = ObjectiveStatus.Completed;
		CompletionTime = Time.time;
		if (OnEnd != null) {
			OnEnd(player);
		}
	}

	/// <summary>
	/// Resets only the status. The start and completion times keep their old values.
	/// </summary>
	public virtual void Reset(Player player) {
		Status = ObjectiveStatus.NotStarted;
	}

	public virtual void Restart(Player player) {

	}

}
