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
		private readonly string friendlyName;

		public USequencerFriendlyNameAttribute(string friendlyName)
		{
			this.friendlyName = friendlyName;
		}

		public string FriendlyName
		{
			get { return friendlyName; }
		}
	}
}
