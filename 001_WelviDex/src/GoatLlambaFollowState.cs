/*
 * Follow state for GoatLlambaAI. At speed 8 it heads for a point 3 units short of the player,
 * re-targeting only while at least 6 units away, and returns Roaming once the player is
 * attractionDistance or farther.
 */
using UnityEngine;
using UnityEngine.AI;

public class GoatLlambaFollowState<T> : FSMGoatLlambaAIBaseState<T> where T : GoatLlambaAI
{
    GoatLlambaAI animal;

    Timer fleeTimer;

    public GoatLlambaFollowState(string name, T holder, FSMManager<T> stateManager) : base(name, holder, stateManager)
    {
        animal = (GoatLlambaAI)GetHolder();
    }

    public override void Enter()
    {
        animal.Agent.speed = 8f;
    }

    public override void Exit()
    {
        // Resumes the agent because Act may have stopped it, and the Roaming state's Enter does
        // not resume it itself.
        animal.Agent.Resume();
    }

    // This is what's tested to determine if "this" state is the appropriate one to use.
    // To move to another state, return the key that represents it.
    public override string Reason()
    {
        if (Vector3.Distance(animal.CachedTransform.position, Player.Instance.CachedTransform.position) >= animal.attractionDistance)
        {
            return "Roaming";
        }
        return Name;
    }

    public override void Act()
    {
        // This is the unit vector from the animal toward the player. With the animal at (0,0,0)
        // and the player at (10,0,0) it is (1,0,0), dist is 10 and the destination is (7,0,0).
        Vector3 deltaAway = (Player.Instance.CachedTransform.position - animal.CachedTransform.position).normalized;

        float dist = Vector3.Distance(animal.CachedTransform.position, Player.Instance.CachedTransform.position);
        if (dist >= 6f)
        {
            animal.Agent.SetDestination(Player.Instance.CachedTransform.position - deltaAway * 3f);
            animal.Agent.Resume();
        }

        // Within 6 units the old destination is kept, so the agent halts on arrival instead of
        // crowding the player.
        if (animal.Agent.remainingDistance <= 0.1f)
        {
            animal.Agent.Stop(true);
        }
    }

    public override void FixedAct()
    {

    }

    private Vector3 GetRandomPosition(Vector3 center, float minRange, float range)
    {
        return center + UnityEngine.Random.insideUnitSphere * (minRange + range);
    }
}
