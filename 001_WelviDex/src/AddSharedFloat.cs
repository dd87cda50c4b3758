[BehaviorDesigner.Runtime.Tasks.TaskCategory("Basic/SharedVariable")]
[BehaviorDesigner.Runtime.Tasks.TaskDescription("Adds to the SharedFloat variable to the specified object. Returns Success.")]
public class AddSharedFloat : BehaviorDesigner.Runtime.Tasks.Action
{
    [UnityEngine.Tooltip("The value to set the SharedFloat to")]
    public BehaviorDesigner.Runtime.SharedFloat targetValue;
    [UnityEngine.Tooltip("The SharedFloat to set")]
    public BehaviorDesigner.Runtime.SharedFloat targetVariable;

    /// <summary>
    /// Adds rather than assigns: running this twice with targetValue 2 on a starting value of 5
    /// gives 9.
    /// </summary>
    public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate() {
        // The increment is applied once per OnUpdate, and the task always reports Success.
        targetVariable.Value += targetValue.Value;
        return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
    }

    public override void OnReset() {
        // Both shared fields are reset to plain 0 values, not tied to any named tree variable.
        targetValue = 0;
        targetVariable = 0;
    }
}
