// Stand-in for uSequencer: the base of a timeline (a child object of a timeline container).
using UnityEngine;

namespace WellFired
{
	/// <summary>
	/// A timeline of a container; it works on the container's affected object.
	/// </summary>
	public abstract class USTimelineBase : MonoBehaviour
	{
		/// <summary>The container this timeline belongs to (its parent object's).</summary>
		public USTimelineContainer TimelineContainer
		{
			get
			{
				Transform parent = transform.parent;
				return parent != null ? parent.GetComponent<USTimelineContainer>() : null;
			}
		}
	}
}
