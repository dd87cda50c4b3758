using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using WelviDex.Extensions;

[TaskCategory("Basic/Transform")]
[TaskDescription("Returns the horizontal distance between two Transforms.")]
public class HorizontalTransformDistance : BehaviorDesigner.Runtime.Tasks.Action
{
    [Tooltip("The first Transform")]
    public BehaviorDesigner.Runtime.SharedTransform firstTransform;
    [Tooltip("The second Transform")]
    public BehaviorDesigner.Runtime.SharedTransform secondTransform;
    [Tooltip("The distance")]
    [BehaviorDesigner.Runtime.Tasks.RequiredField]
    public BehaviorDesigner.Runtime.SharedFloat storeResult;

    public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
    {
        // Either transform being unset fails the task without writing storeResult.
        if(firstTransform.Value == null || secondTransform.Value == null) {
            return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
        }
        storeResult.Value = Vector3.Distance(firstTransform.Value.position.Horizontal(), secondTransform.Value.position.Horizontal());
        return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
    }

    public override void OnReset()
    {
        firstTransform = secondTransform = null;
        storeResult = 0;
    }
}
