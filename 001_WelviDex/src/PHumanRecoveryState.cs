/// <summary>
/// Waits out a short recovery without moving the player, since Act does nothing. GuardFalling
/// reports true once the 0.35 s reaction timer finishes while isRecovering is false, or once the
/// 0.5 s recovery timer finishes. Enter and Exit reset both timers, so each visit starts from zero.
/// </summary>
public class PHumanRecoveryState<T> : StateTemplate<T>
{
    private readonly Player player;

    public PHumanRecoveryState(T data) : base(data)
    {
        recoveryReationTime = new Timer(0.35f);
        recoveryTime = new Timer(0.5f);
        player = GetData<Player>();
    }

    private Timer recoveryReationTime;
    private Timer recoveryTime;

    private bool isRecovering;

    public override void Enter(StateVisitor<T> visitor, string[] args)
    {
        isRecovering = false;


        recoveryReationTime.Reset();
        recoveryTime.Reset();
    }

    public override void Exit(StateVisitor<T> visitor)
    {
        isRecovering = false;

        recoveryReationTime.Reset();
        recoveryTime.Reset();
    }

    public bool GuardFalling() => (isRecovering == false && recoveryReationTime.ResetIfDone()) || recoveryTime.ResetIfDone();

    public override void Act(StateVisitor<T> visitor)
    {

    }
}
