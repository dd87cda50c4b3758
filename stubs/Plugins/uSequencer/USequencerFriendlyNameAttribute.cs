// Stand-in for uSequencer: the USequencerFriendlyName attribute on event classes.
using System;

namespace WellFired
{
	/// <summary>
	/// The name an event shows in the sequencer's editor.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
	public class USequencerFriendlyNameAttribute : Attribute
	{
		public USequencerFriendlyNameAttribute(string friendlyName)
		{
		}
	}
}
