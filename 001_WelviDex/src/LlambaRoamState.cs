/*
 * Roaming state for LlambaAI. On entry it picks a random NavMesh point 2 to 10 units away and
 * walks there at speed 1. On arrival it stops and asks to rest. The player coming within
 * fleeThreshold switches it to Fleeing instead.
 */
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Move towards a random nearby location.
/// </summary>
public class LlambaRoamState<T> : FSMLlambaAIBaseState<T> where T : LlambaAI
{
    LlambaAI animal;

    private Vector3 moveTarget;

    private NavMeshPath path = default;

    public LlambaRoamState(string name, T holder, FSMManager<T> stateManager) : base(name, holder, stateManager)
    {
        animal = (LlambaAI)GetHolder();

        path = new NavMeshPath();
    }

    public override void Enter()
    {
        moveTarget = GetRandomPosition(animal.CachedTransform.position, 2, 10);
        // Computed into its own field so Reason can check the path status. SetDestination below
        // drives the movement.
        animal.Agent.CalculatePath(moveTarget, path);

        animal.Agent.speed = 1;
        // Undoes a Stop left by Fleeing's Reason or by this state's Act on an earlier visit.
        // Without it, the new destination would not be walked.
        animal.Agent.Resume();
        animal.Agent.SetDestination(moveTarget);
    }

    public override void Exit()
    {
        animal.Agent.Resume();
    }

    // This is what's tested to determine if "this" state is the appropriate one to use.
    // To move to another state, return the key that represents it.
    public override string Reason()
    {
        if (Vector3.Distance(animal.CachedTransform.position, Player.Instance.CachedTransform.position) < animal.fleeThreshold)
        {
            return "Fleeing";
        }

        // Only a complete path leads to Resting, so a partial or invalid path keeps the llama
        // roaming until the player comes close.
        if (path.status == NavMeshPathStatus.PathComplete && animal.Agent.remainingDistance <= 0.1f)
        {
            return "Resting";
        }

        return Name;
    }

    public override void Act()
    {
        if(animal.Agent.remainingDistance <= 0.1f)
        {
        animal.Agent.Stop();
        }
    }

    public override void FixedAct()
    {
        
    }

    private Vector3 GetRandomPosition(Vector3 center, float minRange, float range)
    {
        // A unit XZ direction times a length of 2 to 10. Direction (1, 0) with length 4 gives the
        // target center + (4, 0, 0).
        Vector2 offset = UnityEngine.Random.insideUnitCircle.normalized * UnityEngine.Random.Range(minRange, range);
        Vector3 target = center + new Vector3(offset.x, 0f, offset.y);
        NavMeshHit hit;
        // Snaps the target to the NavMesh within range. If that fails, the current position is
        // returned and the llama arrives immediately.
        if (NavMesh.SamplePosition(target, out hit, range, NavMesh.AllAreas))
        {
            return hit.position;
        }
        return center;
    }
}
