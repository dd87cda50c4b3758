// Stand-in for InControl: an axis made of two actions of a set (negative and positive).
namespace InControl
{
	/// <summary>
	/// An axis from two actions: the positive action's value less the negative one's.
	/// </summary>
	public class PlayerOneAxisAction : OneAxisInputControl
	{
		private readonly PlayerAction negativeAction;
		private readonly PlayerAction positiveAction;

		internal PlayerOneAxisAction(PlayerAction negativeAction, PlayerAction positiveAction)
		{
			this.negativeAction = negativeAction;
			this.positiveAction = positiveAction;
		}

		internal void Update(ulong updateTick)
		{
			Commit(positiveAction.RawValue - negativeAction.RawValue, updateTick);
		}
	}
}
