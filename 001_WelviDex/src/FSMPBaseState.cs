/// <summary>
/// Stores the player holder for a state, returns it from a sealed GetHolder, and makes subclasses
/// implement Enter, Exit, Act, FixedAct and Reason.
/// </summary>
public abstract class FSMPBaseState<T> : FSMBaseState<T> where T : Player
{
	private readonly T holder;

	protected FSMPBaseState(string name, T holder, FSMManager<T> stateManager)
		: base(name, holder, stateManager)
	{
		this.holder = holder;
	}

	public abstract override void Enter();

	public abstract override void Exit();

	public abstract override void Act();

	public abstract override void FixedAct();

	public abstract override string Reason();

	public sealed override T GetHolder()
	{
		return holder;
	}
}
