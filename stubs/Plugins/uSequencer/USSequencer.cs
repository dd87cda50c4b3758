// Stand-in for uSequencer: the sequence component. While playing, its running time advances each
// frame and the events of its timelines fire, process and end at their times; at its end it stops
// and raises PlaybackFinished.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace WellFired
{
	/// <summary>
	/// A timed sequence of events. Its timeline containers are its child objects, their timelines
	/// their child objects, and an event timeline's events its child objects.
	/// </summary>
	public class USSequencer : MonoBehaviour
	{
		/// <summary>A handler of the sequence's playback.</summary>
		public delegate void PlaybackDelegate(USSequencer sequencer);

		/// <summary>Raised when the running time reaches the end (not on Stop).</summary>
		[NonSerialized]
		public PlaybackDelegate PlaybackFinished = delegate { };

		[SerializeField]
		private float duration = 10f;

		[NonSerialized]
		private float runningTime;

		[NonSerialized]
		private bool playing;

		[NonSerialized]
		private bool paused;

		/// <summary>The length of the sequence in seconds.</summary>
		public float Duration
		{
			get { return duration; }
			set { duration = value; }
		}

		/// <summary>The time the sequence has reached; setting it jumps there, like SetPlaybackTime.</summary>
		public float RunningTime
		{
			get { return runningTime; }
			set { SetPlaybackTime(value); }
		}

		public bool IsPlaying
		{
			get { return playing; }
		}

		/// <summary>The timeline containers on the child objects, in child order.</summary>
		public USTimelineContainer[] TimelineContainers
		{
			get
			{
				List<USTimelineContainer> containers = new List<USTimelineContainer>();
				Transform t = transform;
				for (int i = 0; i < t.childCount; i++)
				{
					USTimelineContainer container = t.GetChild(i).GetComponent<USTimelineContainer>();
					if (container != null)
					{
						containers.Add(container);
					}
				}

				return containers.ToArray();
			}
		}

		/// <summary>Starts, or resumes after Pause; a sequence that ran to its end starts over.</summary>
		public void Play()
		{
			if (playing)
			{
				return;
			}

			if (!paused && runningTime >= duration)
			{
				foreach (USEventBase e in Events())
				{
					e.fired = false;
					e.ended = false;
				}

				runningTime = 0f;
			}

			paused = false;
			playing = true;
		}

		public void Pause()
		{
			if (playing)
			{
				playing = false;
				paused = true;
			}
		}

		/// <summary>Stops: fired events get StopEvent, and the time goes back to the start.</summary>
		public void Stop()
		{
			playing = false;
			paused = false;
			foreach (USEventBase e in Events())
			{
				bool wasFired = e.fired;
				e.fired = false;
				e.ended = false;
				if (wasFired)
				{
					e.StopEvent();
				}
			}

			runningTime = 0f;
		}

		/// <summary>
		/// Jumps to <paramref name="time"/>. Going back, the events at or after it get UndoEvent and fire
		/// again when the time reaches them; going forward, the events passed fire on the next frame.
		/// </summary>
		public void SetPlaybackTime(float time)
		{
			time = Mathf.Clamp(time, 0f, duration);
			if (time < runningTime)
			{
				foreach (USEventBase e in Events())
				{
					if (!e.fired)
					{
						continue;
					}

					if (e.FireTime >= time)
					{
						e.fired = false;
						e.ended = false;
						e.UndoEvent();
					}
					else if (e.ended && e.Duration > 0f && time < e.FireTime + e.Duration)
					{
						e.ended = false;
					}
				}
			}

			runningTime = time;
		}

		private void Update()
		{
			if (!playing)
			{
				return;
			}

			runningTime = Mathf.Min(runningTime + Time.deltaTime, duration);
			Process(runningTime);
			if (playing && runningTime >= duration)
			{
				playing = false;
				if (PlaybackFinished != null)
				{
					PlaybackFinished(this);
				}
			}
		}

		/// <summary>Fires, processes and ends the events at <paramref name="time"/>, until the sequence stops.</summary>
		private void Process(float time)
		{
			foreach (USEventBase e in Events())
			{
				if (!playing)
				{
					return;
				}

				if (!e.fired)
				{
					if (time < e.FireTime)
					{
						continue;
					}

					e.fired = true;
					e.FireEvent();
				}

				if (e.ended)
				{
					continue;
				}

				if (e.Duration > 0f && time < e.FireTime + e.Duration)
				{
					e.ProcessEvent(time - e.FireTime);
				}
				else
				{
					e.ended = true;
					e.EndEvent();
				}
			}
		}

		private List<USEventBase> Events()
		{
			List<USEventBase> events = new List<USEventBase>();
			foreach (USTimelineContainer container in TimelineContainers)
			{
				foreach (USTimelineBase timeline in container.Timelines)
				{
					USTimelineEvent eventTimeline = timeline as USTimelineEvent;
					if (eventTimeline != null)
					{
						events.AddRange(eventTimeline.Events);
					}
				}
			}

			return events;
		}
	}
}
