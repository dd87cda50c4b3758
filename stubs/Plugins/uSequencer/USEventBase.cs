// Stand-in for uSequencer: the base of a timed event (a child object of an event timeline), which
// its sequence fires, processes, ends, stops and undoes.
using System;
using UnityEngine;

namespace WellFired
{
	/// <summary>
	/// An event of a sequence. When the sequence's running time reaches FireTime it gets FireEvent
	/// once, then ProcessEvent each frame while within its Duration, then EndEvent; a negative Duration
	/// (the default) means the event has none. Stopping the sequence sends StopEvent to fired events;
	/// moving the time back before an event sends it UndoEvent.
	/// </summary>
	public abstract class USEventBase : MonoBehaviour
	{
		[SerializeField]
		private float firingTime;

		[SerializeField]
		private float duration = -1f;

		[SerializeField]
		private GameObject affectedObject;

		[NonSerialized]
		internal bool fired;

		[NonSerialized]
		internal bool ended;

		/// <summary>The sequence time at which the event fires.</summary>
		public float FireTime
		{
			get { return firingTime; }
			set { firingTime = value; }
		}

		/// <summary>How long the event runs after it fires; negative when it has no duration.</summary>
		public float Duration
		{
			get { return duration; }
			set { duration = value; }
		}

		/// <summary>The object the event works on: its own if set, else its timeline container's.</summary>
		public GameObject AffectedObject
		{
			get
			{
				if (affectedObject != null)
				{
					return affectedObject;
				}

				USTimelineContainer container = TimelineContainer;
				if (container != null && container.AffectedObject != null)
				{
					return container.AffectedObject.gameObject;
				}

				return null;
			}

			set
			{
				affectedObject = value;
			}
		}

		private USTimelineContainer TimelineContainer
		{
			get
			{
				Transform parent = transform.parent;
				USTimelineBase timeline = parent != null ? parent.GetComponent<USTimelineBase>() : null;
				return timeline != null ? timeline.TimelineContainer : null;
			}
		}

		/// <summary>The sequence's running time reached FireTime.</summary>
		public abstract void FireEvent();

		/// <summary>Each frame within the duration, with the time since the event fired.</summary>
		public abstract void ProcessEvent(float runningTime);

		/// <summary>The sequence stopped after the event fired.</summary>
		public virtual void StopEvent()
		{
		}

		/// <summary>The sequence's time moved back before the event.</summary>
		public virtual void UndoEvent()
		{
		}

		/// <summary>The event's duration is over.</summary>
		public virtual void EndEvent()
		{
		}
	}
}
