using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using WelviDex.Extensions;

[TaskCategory("Basic/Vector3")]
[TaskDescription("Returns the horizontal distance between two Vector3s.")]
public class HorizontalDistance : BehaviorDesigner.Runtime.Tasks.Action
{
    [Tooltip("The first Vector3")]
    public BehaviorDesigner.Runtime.SharedVector3 firstVector3;
    [Tooltip("The second Vector3")]
    public BehaviorDesigner.Runtime.SharedVector3 secondVector3;
    [Tooltip("The distance")]
    [BehaviorDesigner.Runtime.Tasks.RequiredField]
    public BehaviorDesigner.Runtime.SharedFloat storeResult;

    public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
    {
        // Y is dropped before measuring: (0,5,0) and (3,0,4) are 5 apart.
        storeResult.Value = Vector3.Distance(firstVector3.Value.Horizontal(), secondVector3.Value.Horizontal());
        return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
    }

    public override void OnReset()
    {
        firstVector3 = secondVector3 = Vector3.zero;
        storeResult = 0;
    }
}
