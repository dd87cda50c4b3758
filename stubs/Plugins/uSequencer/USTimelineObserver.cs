// Stand-in for uSequencer: the observer timeline (camera cuts). Its cameras are kept, not switched.
using System.Collections.Generic;

namespace WellFired
{
	/// <summary>
	/// The timeline of camera cuts.
	/// </summary>
	public class USTimelineObserver : USTimelineBase
	{
		public List<USObserverKeyframe> observerKeyframes = new List<USObserverKeyframe>();
	}
}
