/// <summary>
/// Abstract state for a GoatLlambaAI state machine. It keeps the holder given to the constructor
/// and returns it from GetHolder, while subclasses supply the state callbacks and Reason.
/// </summary>
public abstract class FSMGoatLlambaAIBaseState<T> : FSMBaseState<T> where T : GoatLlambaAI {
	private T holder;

	public abstract override void Enter();
	public abstract override void Exit();
	public abstract override void Act();
	public abstract override void FixedAct();

	public abstract override string Reason();

	public FSMGoatLlambaAIBaseState(string name, T holder, FSMManager<T> stateManager) : base(name, holder, stateManager){
		this.holder = holder;
	}

	public override T GetHolder(){
		return holder;
	}
}
