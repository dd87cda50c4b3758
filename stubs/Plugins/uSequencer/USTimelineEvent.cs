// Stand-in for uSequencer: the timeline that holds timed events (its child objects).
using System.Collections.Generic;
using UnityEngine;

namespace WellFired
{
	/// <summary>
	/// A timeline of events: each child object's event fires at its time.
	/// </summary>
	public class USTimelineEvent : USTimelineBase
	{
		/// <summary>The events on the child objects, in child order.</summary>
		public USEventBase[] Events
		{
			get
			{
				List<USEventBase> events = new List<USEventBase>();
				Transform t = transform;
				for (int i = 0; i < t.childCount; i++)
				{
					USEventBase e = t.GetChild(i).GetComponent<USEventBase>();
					if (e != null)
					{
						events.Add(e);
					}
				}

				return events.ToArray();
			}
		}
	}
}
