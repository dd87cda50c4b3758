// Stand-in for InControl: the UI input module that drives the event system from action-set actions (submit, cancel, move).
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace InControl
{
	/// <summary>
	/// Sends the selected object its update each frame (a text field that uses it takes the input),
	/// then a move when <see cref="MoveAction"/> passes
	/// <see cref="analogMoveThreshold"/> (again after <see cref="moveRepeatFirstDuration"/>, then every
	/// <see cref="moveRepeatDelayDuration"/> while held), a submit when <see cref="SubmitAction"/> is
	/// pressed and a cancel when <see cref="CancelAction"/> is. This game's copy makes the move and
	/// cancel state public (<see cref="ThisVectorState"/>, <see cref="VectorIsPressed"/>,
	/// <see cref="CancelWasPressed"/>).
	/// </summary>
	public class InControlInputModule : BaseInputModule
	{
		public float analogMoveThreshold = 0.5f;

		public float moveRepeatFirstDuration = 0.8f;

		public float moveRepeatDelayDuration = 0.1f;

		[NonSerialized] private PlayerAction submitAction;
		[NonSerialized] private PlayerAction cancelAction;
		[NonSerialized] private PlayerTwoAxisAction moveAction;
		[NonSerialized] private Vector2 thisVectorState;
		[NonSerialized] private Vector2 lastVectorState;
		[NonSerialized] private float nextMoveRepeatTime;
		[NonSerialized] private int stateFrame = -1;

		public PlayerAction SubmitAction
		{
			get { return submitAction; }
			set { submitAction = value; }
		}

		public PlayerAction CancelAction
		{
			get { return cancelAction; }
			set { cancelAction = value; }
		}

		public PlayerTwoAxisAction MoveAction
		{
			get { return moveAction; }
			set { moveAction = value; }
		}

		/// <summary>The move this frame: each axis -1, 0 or 1 (beyond the threshold, by its sign).</summary>
		public Vector2 ThisVectorState
		{
			get
			{
				UpdateInputState();
				return thisVectorState;
			}
		}

		/// <summary>Whether a move is held this frame.</summary>
		public bool VectorIsPressed
		{
			get { return ThisVectorState != Vector2.zero; }
		}

		/// <summary>Whether the cancel action went down this frame.</summary>
		public bool CancelWasPressed
		{
			get { return CancelAction != null && CancelAction.WasPressed; }
		}

		private bool SubmitWasPressed
		{
			get { return SubmitAction != null && SubmitAction.WasPressed; }
		}

		/// <summary>A move held now that was not held (or pointed elsewhere) in the last frame.</summary>
		private bool VectorWasPressed
		{
			get
			{
				UpdateInputState();
				return thisVectorState != Vector2.zero && thisVectorState != lastVectorState;
			}
		}

		public override void UpdateModule()
		{
			UpdateInputState();
		}

		/// <summary>Keeps the selection, or selects the event system's first selected object.</summary>
		public override void ActivateModule()
		{
			base.ActivateModule();
			GameObject toSelect = eventSystem.currentSelectedGameObject;
			if (toSelect == null)
			{
				toSelect = eventSystem.firstSelectedGameObject;
			}

			eventSystem.SetSelectedGameObject(toSelect, GetBaseEventData());
		}

		public override void Process()
		{
			UpdateInputState();
			EventSystem system = eventSystem;
			if (system == null)
			{
				return;
			}

			GameObject selected = system.currentSelectedGameObject;
			if (selected == null)
			{
				return;
			}

			// The selected object first gets its update (a focused text field takes the keys).
			BaseEventData update = new BaseEventData(system);
			ExecuteEvents.Execute(selected, update, ExecuteEvents.updateSelectedHandler);
			bool used = update.used;
			if (!used && system.sendNavigationEvents)
			{
				used = SendMoveEvent(system, selected);
			}

			if (!used)
			{
				SendButtonEvents(system, selected);
			}
		}

		private bool SendMoveEvent(EventSystem system, GameObject selected)
		{
			if (!VectorIsPressed)
			{
				return false;
			}

			float now = Time.realtimeSinceStartup;
			if (VectorWasPressed)
			{
				nextMoveRepeatTime = now + moveRepeatFirstDuration;
			}
			else if (now >= nextMoveRepeatTime)
			{
				nextMoveRepeatTime = now + moveRepeatDelayDuration;
			}
			else
			{
				return false;
			}

			AxisEventData data = new AxisEventData(system);
			data.moveVector = thisVectorState;
			data.moveDir = Direction(thisVectorState);
			ExecuteEvents.Execute(selected, data, ExecuteEvents.moveHandler);
			return true;
		}

		private void SendButtonEvents(EventSystem system, GameObject selected)
		{
			if (SubmitWasPressed)
			{
				ExecuteEvents.Execute(selected, new BaseEventData(system), ExecuteEvents.submitHandler);
			}

			if (CancelWasPressed)
			{
				ExecuteEvents.Execute(selected, new BaseEventData(system), ExecuteEvents.cancelHandler);
			}
		}

		private static MoveDirection Direction(Vector2 move)
		{
			if (Mathf.Abs(move.x) > Mathf.Abs(move.y))
			{
				return move.x > 0f ? MoveDirection.Right : MoveDirection.Left;
			}

			return move.y > 0f ? MoveDirection.Up : MoveDirection.Down;
		}

		/// <summary>Reads the move once per frame.</summary>
		private void UpdateInputState()
		{
			int frame = Time.frameCount;
			if (frame == stateFrame)
			{
				return;
			}

			stateFrame = frame;
			lastVectorState = thisVectorState;
			Vector2 state = Vector2.zero;
			if (MoveAction != null)
			{
				Vector2 move = MoveAction.Value;
				if (Mathf.Abs(move.x) > analogMoveThreshold)
				{
					state.x = Mathf.Sign(move.x);
				}

				if (Mathf.Abs(move.y) > analogMoveThreshold)
				{
					state.y = Mathf.Sign(move.y);
				}
			}

			thisVectorState = state;
		}
	}
}
