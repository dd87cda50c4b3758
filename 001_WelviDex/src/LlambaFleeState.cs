/*
 * Flee state for LlambaAI. On entry it speeds up to 8, restarts the ambient sound timer and plays
 * a cry at once, then each frame steers one unit straight away from the player. Once its 2-long
 * timer is done and the player is at least fleeThreshold away, it stops the agent and returns
 * Resting.
 */
using UnityEngine;

public class LlambaFleeState<T> : FSMLlambaAIBaseState<T> where T : LlambaAI
{
    LlambaAI animal;

    Timer fleeTimer;

    public LlambaFleeState(string name, T holder, FSMManager<T> stateManager) : base(name, holder, stateManager)
    {
        animal = (LlambaAI)GetHolder();
        fleeTimer = new Timer(2f);
    }

    public override void Enter()
    {
        fleeTimer.Start();

        animal.Agent.speed = 8;

        animal.soundTimer.Reset();
        if (animal.GetComponent<AudioSource>() != null)
            animal.PlaySound();
    }

    public override void Exit()
    {
    }

    // This is what's tested to determine if "this" state is the appropriate one to use.
    // To move to another state, return the key that represents it.
    public override string Reason()
    {
        // Because && short-circuits, the distance is measured only once ResetIfDone returns true.
        if (fleeTimer.ResetIfDone() && Vector3.Distance(animal.CachedTransform.position, Player.Instance.CachedTransform.position) >= animal.fleeThreshold)
        {
            // Stopped here because Resting issues no movement. Roaming's Enter resumes the agent
            // later.
            animal.Agent.Stop();
            return "Resting";
        }
        return Name;
    }

    public override void Act()
    {
        // Points from the player to the animal. The destination is refreshed every frame, so the
        // agent keeps moving away as the player moves.
        Vector3 deltaAway = (animal.CachedTransform.position - Player.Instance.CachedTransform.position).normalized;
        animal.Agent.SetDestination(animal.CachedTransform.position + deltaAway);
    }

    public override void FixedAct()
    {

    }

    private Vector3 GetRandomPosition(Vector3 center, float minRange, float range)
    {
        return center + UnityEngine.Random.insideUnitSphere * (minRange + range);
    }
}
