using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

[TaskDescription("Extract the players velocity from it's singleton.")]
[TaskCategory("Player")]
public class ExtractPlayerVelocity : Action
{
    [RequiredField]
    public BehaviorDesigner.Runtime.SharedVector3 velocity;
    public bool normalize;
    
    private Player player;


    /// <summary>
    /// The player is captured once at awake; a player created or replaced later is not seen by this
    /// task.
    /// </summary>
    public override void OnAwake()
    {
        player = Player.Instance;
        base.OnAwake();
    }

    public override TaskStatus OnUpdate()
    {
        // When normalize is set, a zero velocity stays zero instead of becoming a unit vector.
        velocity.SetValue(normalize ? player.Velocity.normalized : player.Velocity);
        return TaskStatus.Success;
    }
}
