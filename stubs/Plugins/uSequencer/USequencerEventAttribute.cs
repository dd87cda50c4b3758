// Stand-in for uSequencer: the USequencerEvent attribute on event classes.
using System;

namespace WellFired
{
	/// <summary>
	/// The menu path under which the sequencer's editor offers an event.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
	public class USequencerEventAttribute : Attribute
	{
		public USequencerEventAttribute(string eventPath)
		{
		}
	}
}
