using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

[TaskDescription("Extract the player transform from it's singleton.")]
[TaskCategory("Player")]
public class ExtractPlayerTransform : Action
{
    public BehaviorDesigner.Runtime.SharedTransform playerTransform;

    public override void OnStart() {}

    /// <summary>
    /// The singleton is read on every update, so a replaced player instance is picked up;
    /// Player.Instance must exist when this runs.
    /// </summary>
    public override TaskStatus OnUpdate() {
        playerTransform.SetValue(Player.Instance.CachedTransform);
        return TaskStatus.Success;
    }

    public override void OnReset(){}
}
