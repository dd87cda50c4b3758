using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using Pathfinding;
using WelviDex.Extensions;
using Random = UnityEngine.Random;

[TaskDescription("Get a random position around the transforms position at start.")]
[TaskCategory("Movement")]
public class GetRandomPositionAroundStartPosition : Action {
    public SharedFloat minRange;
    public SharedFloat range;
    public SharedVector3 resultingPosition;

    private bool hasCenter;
    private Vector3 center;

    /// <summary>
    /// The first awake position is kept as the centre, and the hasCenter flag keeps later awakes
    /// from moving it.
    /// </summary>
    public override void OnAwake() {
        if (!hasCenter) {
            center = transform.position;
            hasCenter = true;
        }
    }

    public override void OnStart() {
    }

    public override TaskStatus OnUpdate() {
        var point = GetRandomPosition(center, minRange.Value, range.Value);
        point = AdjustToGround(point);
        resultingPosition.SetValue(point);

        return TaskStatus.Success;
    }

    private Vector3 GetRandomPosition(Vector3 center, float minimumRange, float range) {
        // The sample is flattened before scaling, so its horizontal length is below range.
        Vector3 random = Random.insideUnitSphere;
        random.y = 0;
        random *= range;
        // Samples inside minRange are pushed out onto the minRange circle, producing a ring: with
        // minRange 2 and range 5, a sample of length 1 becomes 2.
        if (random.sqrMagnitude < minimumRange * minimumRange) {
            random = random.normalized * minimumRange;
        }
        return center + random;
    }

    private Vector3 AdjustToGround(Vector3 point) {
        RaycastHit hit;
        // Unlike GetRandomPositionAround, this raycast uses the default mask and trigger setting.
        if(Physics.Raycast(point + Vector3.up * 0.5f, Vector3.down, out hit, 2)) {
            return hit.point;
        }

        return point;
    }

    public override void OnReset() {
    }

    public override void OnDrawGizmos() {
        if (transform != null) {
            Gizmos.DrawWireSphere(center, minRange.Value);
            Gizmos.DrawWireSphere(center, range.Value);
        }
    }
}
