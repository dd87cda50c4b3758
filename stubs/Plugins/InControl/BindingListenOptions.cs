// Stand-in for InControl: what listening for a binding accepts and whom it tells.
using System;

namespace InControl
{
	/// <summary>
	/// What listening for a binding accepts (keys, pad controls, mouse buttons; duplicates; how
	/// many bindings an action keeps) and the callbacks it makes.
	/// </summary>
	public class BindingListenOptions
	{
		public bool IncludeControllers = true;

		public bool IncludeKeys = true;

		public bool IncludeMouseButtons = false;

		/// <summary>Modifier keys count as keys of their own (Left Shift), not only with another key.</summary>
		public bool IncludeModifiersAsFirstClassKeys = false;

		/// <summary>How many bindings an action keeps (0: any number); the oldest go first.</summary>
		public uint MaxAllowedBindings = 0;

		public bool AllowDuplicateBindingsPerSet = false;

		/// <summary>A binding found that another action of the set has is taken off that action.</summary>
		public bool UnsetDuplicateBindingsOnSet = false;

		/// <summary>Called with each binding found; false rejects it (listening goes on).</summary>
		public Func<PlayerAction, BindingSource, bool> OnBindingFound;

		/// <summary>Called once a binding found was added.</summary>
		public Action<PlayerAction, BindingSource> OnBindingAdded;

		/// <summary>Called when a binding found is a duplicate (listening goes on).</summary>
		public Action<PlayerAction, BindingSource, BindingSourceRejectionType> OnBindingRejected;
	}
}
