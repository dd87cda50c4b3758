// Stand-in for uSequencer: a container of timelines (a child object of the sequence) for one affected object.
using System.Collections.Generic;
using UnityEngine;

namespace WellFired
{
	/// <summary>
	/// Groups the timelines (its child objects) that work on one affected object.
	/// </summary>
	public class USTimelineContainer : MonoBehaviour
	{
		[SerializeField]
		private Transform affectedObject;

		/// <summary>The object the container's timelines work on.</summary>
		public Transform AffectedObject
		{
			get { return affectedObject; }
			set { affectedObject = value; }
		}

		/// <summary>The timelines on the child objects, in child order.</summary>
		public USTimelineBase[] Timelines
		{
			get
			{
				List<USTimelineBase> timelines = new List<USTimelineBase>();
				Transform t = transform;
				for (int i = 0; i < t.childCount; i++)
				{
					USTimelineBase timeline = t.GetChild(i).GetComponent<USTimelineBase>();
					if (timeline != null)
					{
						timelines.Add(timeline);
					}
				}

				return timelines.ToArray();
			}
		}
	}
}
