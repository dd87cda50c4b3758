using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using Pathfinding;
using WelviDex.Extensions;

[TaskDescription("Get a random position around a point.")]
[TaskCategory("Movement")]
public class GetRandomPositionAround : Action
{
    public SharedTransform centerTransform;
    public SharedVector3 centerVector;
    public SharedFloat minRange;
    public SharedFloat range;
    public SharedVector3 resultingPosition;

    public override void OnStart()
    {
    }

    public override TaskStatus OnUpdate()
    {
        var center = GetCenter();
        var point = GetRandomPosition(center, minRange.Value, range.Value);
        point = AdjustToGround(point);
        resultingPosition.SetValue(point);

        return TaskStatus.Success;
    }

    private Vector3 GetRandomPosition(Vector3 center, float minimumRange, float range) {
        // The distance lies between minRange and minRange plus range: with minRange 2 and
        // range 5, points fall between 2 and 7 away from the centre.
        float angle = UnityEngine.Random.Range(0f, 2f * Mathf.PI);
        float distance = minimumRange + UnityEngine.Random.value * range;
        Vector3 random = new Vector3(Mathf.Cos(angle), 0f, Mathf.Sin(angle)) * distance;
        // Points stay on the horizontal plane through the centre.
        random.y = 0;
        return center + random;
    }

    private Vector3 AdjustToGround(Vector3 point) {
        RaycastHit hit;
        // The ray starts 0.5 above the point and reaches 2 down, so ground must lie between 0.5
        // above and 1.5 below it; the layer mask -5 leaves out layer 2 only, and triggers are
        // ignored.
        if(Physics.Raycast(point + Vector3.up * 0.5f, Vector3.down, out hit, 2, -5, QueryTriggerInteraction.Ignore)) {
            return hit.point;
        }

        return point;
    }

    /// <summary>
    /// The transform wins over the vector; a vector of exactly zero is treated as unset, and both
    /// unset gives the world origin.
    /// </summary>
    private Vector3 GetCenter()
    {
        var center = Vector3.zero;
        if (centerTransform.Value != null) {
            center = centerTransform.Value.position;
        } else if (centerVector.Value != Vector3.zero) {
            center = centerVector.Value;
        }
        return center;
    }

    public override void OnReset()
    {
        centerVector = Vector3.zero;
        centerTransform = null;
    }
}
