/// <summary>
/// Runs the player's current interaction. Enter fetches it and calls its Enter, and Act updates it
/// each frame. Act returns to the previous state when the type becomes None or, for Hold
/// interactions, when the interact button is released. Exit calls the interaction's Exit. isValid
/// keeps Enter and Exit paired.
/// </summary>
public class PHumanInteractionState<T> : StateTemplate<T>
{
    private readonly Player player;
    private Interactions.Interaction interaction;
    private bool isValid;

    public PHumanInteractionState(T data) : base(data)
    {
        player = GetData<Player>();
    }

    public override void Enter(StateVisitor<T> visitor, string[] args)
    {
        isValid = player.HasInteraction();
        if (!isValid)
        {
            UnityEngine.Debug.LogError("We entered interact state, but we have no current interaction. Why are we even here?");
            return;
        }

        interaction = player.GetInteraction();
        interaction.Enter();
    }

    public override void Act(StateVisitor<T> visitor)
    {
        if (!isValid)
        {
            visitor.ChangeState(visitor.LastStateName);
            return;
        }

        interaction.Update();

        if (interaction.Type == Interactions.Type.None)
        {
            visitor.ChangeState(visitor.LastStateName);
            return;
        }

        if (interaction.Type == Interactions.Type.Hold)
        {
            if (!player.ActionSet.Interact.IsPressed)
            {
                visitor.ChangeState(visitor.LastStateName);
                return;
            }
        }
    }

    public override void Exit(StateVisitor<T> visitor)
    {
        // Without a valid interaction, Enter never called interaction.Enter, so Exit must not call
        // Exit either.
        if (!isValid)
            return;

        interaction.Exit();
    }
}
