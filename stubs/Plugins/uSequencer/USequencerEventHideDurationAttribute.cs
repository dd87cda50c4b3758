// Stand-in for uSequencer: the attribute on event classes whose duration the editor hides.
using System;

namespace WellFired
{
	/// <summary>
	/// Marks an event that has no duration in the sequencer's editor.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
	public class USequencerEventHideDurationAttribute : Attribute
	{
	}
}
