// Stand-in for InControl: two axes made of four actions of a set (left, right, down, up).
namespace InControl
{
	/// <summary>
	/// Two axes from four actions: X is right less left, Y is up less down.
	/// </summary>
	public class PlayerTwoAxisAction : TwoAxisInputControl
	{
		private readonly PlayerAction negativeXAction;
		private readonly PlayerAction positiveXAction;
		private readonly PlayerAction negativeYAction;
		private readonly PlayerAction positiveYAction;

		internal PlayerTwoAxisAction(PlayerAction negativeXAction, PlayerAction positiveXAction, PlayerAction negativeYAction, PlayerAction positiveYAction)
		{
			this.negativeXAction = negativeXAction;
			this.positiveXAction = positiveXAction;
			this.negativeYAction = negativeYAction;
			this.positiveYAction = positiveYAction;
		}

		internal void Update(ulong updateTick)
		{
			float x = positiveXAction.RawValue - negativeXAction.RawValue;
			float y = positiveYAction.RawValue - negativeYAction.RawValue;
			Commit(x, y, updateTick);
		}
	}
}
