// Stand-in for Dialoguer: a phase that only leads on.
using System.Collections.Generic;

namespace DialoguerCore
{
	/// <summary>
	/// Does nothing and goes on through its first out at once.
	/// </summary>
	public class EmptyPhase : AbstractDialoguePhase
	{
		public EmptyPhase(List<int> outs)
			: base(outs)
		{
		}

		protected override void onStart()
		{
			Continue(0);
		}

		public override string ToString()
		{
			return "Empty Phase\n";
		}
	}
}
