using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

[TaskDescription("Extract a transform from a gameobject list using index.")]
public class ExtractTransform : Action
{
    /// <summary>
    /// Despite the tooltip, this is the position in the list to read.
    /// </summary>
    [Tooltip("The waypoint network")]
    public int index;
    [Tooltip("The list of objects")]
    public BehaviorDesigner.Runtime.SharedGameObjectList list;
    [Tooltip("The extracted object")]
    public BehaviorDesigner.Runtime.SharedTransform seenTransform;

    public override void OnStart() {}

    /// <summary>
    /// The index is not checked, so it must be within the list bounds, and the entry at that index
    /// must not be null.
    /// </summary>
    public override TaskStatus OnUpdate() {
        seenTransform.SetValue(list.Value[index].transform);
        return TaskStatus.Success;
    }

    public override void OnReset(){}
}
