/*
 * Steers a character along Seeker paths toward a spot behind its leader, and repaths on a timer
 * only while the character is far enough from that spot. The Leader setter and Start pick a random
 * idle offset. Update refreshes the distances, refetches nearby FollowLeader agents on a second
 * timer, requests paths and calls Move, which follows waypoints or stops and faces the leader.
 * Paths arrive through OnPathFinish, which also restarts the repath timer. The controller, seeker
 * and cached transform are filled in Awake and used by every other method.
 */
using WelviDex.Extensions;
using Pathfinding;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FollowLeader : MonoBehaviour
{
    #region Fields

    [SerializeField]
    private GameObject leader = default;

    [SerializeField]
    private float waypointDistanceThreshold = 0.1f;

    [SerializeField]
    private float speed = 1f;

    [SerializeField]
    private float turnSpeed = 1f;

    [SerializeField]
    private float minLeaderDistanceMoveThreshold = 0.2f;

    [SerializeField]
    private float separationStrength = 1f;

    [SerializeField]
    private Timer repathRate = default;

    [SerializeField]
    private Timer fetchAgentRate = default;

    private CharacterController controller = default;

    private Seeker seeker = default;

    private Pathfinding.Path currentPath = default;

    /// <summary>
    /// Index into currentPath.vectorPath of the waypoint being steered toward.
    /// </summary>
    private int currentWaypoint = default;

    private IList<FollowLeader> otherAgents = default;

    private Transform cachedTransform = default;
    #endregion

    #region Properties
    public GameObject Leader
    {
        get { return leader; }
        set
        {
            // The offset is regenerated only when a different leader is assigned, so reassigning
            // the same leader keeps the spot. Assigning null keeps the old offset.
            if (leader != value)
            {
                leader = value;
                if (leader != null)
                    IdleOffset = GenerateIdleOffset(leader.transform, 0.5f);
            }
        }
    }

    public float SqrDistanceToLeader
    {
        get;
        private set;
    }

    public float SqrDistanceToIdlePosition
    {
        get;
        private set;
    }

    public Vector3 Velocity
    {
        get;
        private set;
    }

    public float Speed
    {
        get { return speed; }
        set { speed = value; }
    }

    public Vector3 IdleOffset
    {
        get;
        set;
    }

    public Transform CachedTransform
    {
        get { return cachedTransform; }
    }
    #endregion

    #region Unity Messages

    private void Awake()
    {
        controller = GetComponent<CharacterController>();
        seeker = GetComponent<Seeker>();
        cachedTransform = transform;
    }

    private void Start()
    {
        repathRate.Start();
        fetchAgentRate.Start();
        FetchAgents();

        if (Leader != null)
        {
            IdleOffset = GenerateIdleOffset(Leader.transform, 0.5f);
            PathTo(GetTargetPosition(Leader.transform, IdleOffset));
        }
    }

    void Update()
    {
        if (Leader == null)
        {
            return;
        }

        if (fetchAgentRate.ResetIfDone())
        {
            FetchAgents();
        }

        SqrDistanceToLeader = (cachedTransform.position - Leader.transform.position).sqrMagnitude;
        // The idle spot is the leader's position plus a world-space offset. The offset was fixed
        // when it was generated and does not turn with the leader afterwards.
        SqrDistanceToIdlePosition = (cachedTransform.position - (Leader.transform.position + IdleOffset)).sqrMagnitude;
        if (repathRate.IsDone())
        {
            // This compares squared distances. With a threshold of 0.2, the agent repaths only
            // when it is at least 0.2 units from the idle spot, which is 0.04 squared.
            if (SqrDistanceToIdlePosition >= minLeaderDistanceMoveThreshold * minLeaderDistanceMoveThreshold)
            {
                repathRate.Start();
                PathTo(GetTargetPosition(Leader.transform, IdleOffset));
            }
        }

        Move();
    }
    #endregion

    private void FetchAgents()
    {
        // A layer mask of -1 covers every layer. The result includes this agent itself, which
        // Separation counts as a zero offset.
        otherAgents = Physics.OverlapSphere(cachedTransform.position, 15, -1, QueryTriggerInteraction.Ignore)
            .Select(x => x.GetComponent<FollowLeader>())
            .Where(x => x != null)
            .ToList();
    }

    private void Move()
    {
        // With no path yet, or every waypoint consumed, the agent stands still.
        if (currentPath == null || currentWaypoint >= currentPath.vectorPath.Count)
        {
            Velocity = Vector3.zero;
            return;
        }

        // Only the final waypoint stops the agent, and it is tested on full 3D distance.
        // Intermediate waypoints advance on horizontal distance further down.
        if (currentWaypoint == currentPath.vectorPath.Count - 1)
        {
            var dist = Vector3.Distance(cachedTransform.position, currentPath.vectorPath[currentWaypoint]);
            if (dist < waypointDistanceThreshold)
            {
                Stop();
                Rotate((Leader.transform.position - cachedTransform.position).Horizontal().normalized, Vector3.up, turnSpeed * TimeManager.GlobalDeltaTime);

                return;
            }
        }

        // Inside the threshold of the idle spot the agent stops, even if waypoints remain.
        if (SqrDistanceToIdlePosition >= minLeaderDistanceMoveThreshold * minLeaderDistanceMoveThreshold)
        {
            Velocity = (currentPath.vectorPath[currentWaypoint] - cachedTransform.position).normalized * Speed;
            // Velocity is rebuilt each frame, so separation is only a small bias. With speed 1,
            // delta 0.02 and strength 1, it adds 0.02 units/s against 1 unit/s toward the
            // waypoint.
            Velocity += Separation(otherAgents) * TimeManager.GlobalDeltaTime * separationStrength;

            Move(Velocity);

            if (Velocity.Horizontal() != Vector3.zero)
            {
                Rotate(Velocity.Horizontal().normalized, Vector3.up, turnSpeed * TimeManager.GlobalDeltaTime);
            }

            if (Vector3.Distance(cachedTransform.position.Horizontal(), currentPath.vectorPath[currentWaypoint].Horizontal()) < waypointDistanceThreshold)
            {
                currentWaypoint++;
            }
        }
        else
        {
            Stop();
            Rotate((Leader.transform.position - cachedTransform.position).Horizontal().normalized, Vector3.up, turnSpeed * TimeManager.GlobalDeltaTime);
        }
    }

    /// <summary>
    /// Averages the offsets to agents within one unit, negates the average and scales it to length
    /// one. For example, self plus one neighbour at (0.5,0,0) gives an average of (0.25,0,0), which
    /// returns (-1,0,0). If the agent is alone, its own zero offset normalizes to zero.
    /// </summary>
    public Vector3 Separation(IList<FollowLeader> agents)
    {
        Vector3 separationVector = Vector3.zero;
        int count = 0;
        float separationDistance = 1;

        for (int i = 0; i < agents.Count; i++)
        {
            FollowLeader target = agents[i];
            if (target == null)
                continue;

            float distance = Vector3.Distance(target.CachedTransform.position, cachedTransform.position);

            if (distance < separationDistance)
            {
                separationVector += target.CachedTransform.position - cachedTransform.position;
                count++;
            }
        }

        if (count == 0)
        {
            return Vector3.zero;
        }

        Vector3 resultNormalized = ((separationVector / count) * -1).normalized * separationDistance;
        return resultNormalized;
    }

    public Vector3 GenerateIdleOffset(Transform transform, float size)
    {
        Vector2 circleOffset = UnityEngine.Random.insideUnitCircle * size;
        // With size 0.5, the point lies 0.75 behind the leader's facing, plus random jitter of up
        // to 0.5 in the x and y components.
        Vector3 result = -transform.forward * size * 1.5f + new Vector3(circleOffset.x, circleOffset.y);
        return result;
    }

    /// <summary>
    /// Set the current target
    /// </summary>
    /// <param name="position"></param>
    public void PathTo(Vector3 position)
    {
        // A request made while the seeker is busy is dropped, not queued. Update retries after the
        // repath timer runs out again.
        if (!seeker.IsDone())
            return;

        seeker.StartPath(cachedTransform.position, position, OnPathFinish);
    }

    /// <summary>
    /// Set the current target
    /// </summary>
    /// <param name="target"></param>
    public void PathTo(Transform target)
    {
        if (Leader == null)
            return;

        if (!seeker.IsDone())
            return;

        // The target point sits 2 units short of the target, on the line from this agent. With the
        // agent at the origin and the target at (5,0,0), it is (3,0,0).
        seeker.StartPath(cachedTransform.position, GetTargetPosition(target), OnPathFinish);
    }

    private Vector3 GetTargetPosition(Transform target, Vector3 offset)
    {
        return target.position + offset;
    }

    private Vector3 GetTargetPosition(Transform target)
    {
        Vector3 result = Vector3.zero;

        Vector3 deltaAway = target.position - cachedTransform.position;
        deltaAway.Normalize();

        Vector3 location = target.position - deltaAway * 2;
        result += location;

        return result;
    }

    /// <summary>
    /// Called when the seeker has finished calculating a path.
    /// </summary>
    /// <param name="path"></param>
    void OnPathFinish(Pathfinding.Path path)
    {
        if (!path.error)
        {
            currentPath = path;
            // Index 0 is skipped because it is the path's start point, near the agent itself.
            currentWaypoint = 1;
        }

        // The timer restarts on errors too, so a failed search waits a full interval before the
        // next attempt.
        repathRate.Start();
    }

    private void Rotate(Vector3 forward, Vector3 up, float speed)
    {
        // Quaternion.Slerp clamps t to 0..1. With turnSpeed 1 and delta 0.02, each frame covers 2%
        // of the remaining angle.
        cachedTransform.rotation = Quaternion.Slerp(cachedTransform.rotation, Quaternion.LookRotation(forward, up), speed);
    }

    private void Stop()
    {
        Velocity = Vector3.zero;
    }

    private void Move(Vector3 deltaMovement)
    {
        if (controller != null)
        {
            // SimpleMove takes a per-second velocity and applies gravity itself. The fallback
            // below scales by delta time by hand.
            controller.SimpleMove(deltaMovement);
        }
        else
        {
            cachedTransform.position += deltaMovement * TimeManager.GlobalDeltaTime;
        }
    }
}
