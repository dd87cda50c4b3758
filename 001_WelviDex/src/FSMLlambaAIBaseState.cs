using UnityEngine;

/// <summary>
/// Base state for the llama AI state machine.
/// </summary>
public abstract class FSMLlambaAIBaseState<T> : FSMBaseState<T> where T : LlambaAI
{
    /// <summary>
    /// Typed copy of the holder, so GetHolder returns T without the states having to cast.
    /// </summary>
    private T holder = null;

    // Called when we "enter" this state.
    public abstract override void Enter();

    // Called when we "exit" this state.
    public abstract override void Exit();

    // This is what will be tested/ran every update, only runs if this is the current state.
    public abstract override void Act();

    // This is what will be tested/ran every fixed update, only runs if this is the current state.
    public abstract override void FixedAct();

    // This is what's tested to determine if "this" state is the appropriate one to use.
    // To move to another state, return the key that represents it.
    public abstract override string Reason();

    public FSMLlambaAIBaseState(string name, T holder, FSMManager<T> stateManager) : base(name, holder, stateManager)
    {
        // The holder is also passed to the base constructor; this field is what GetHolder returns.
        this.holder = holder;
    }

    public override T GetHolder()
    {
        return holder;
    }
}
