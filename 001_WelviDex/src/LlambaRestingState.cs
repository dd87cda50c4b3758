using UnityEngine;

public class LlambaRestingState<T> : FSMLlambaAIBaseState<T> where T : LlambaAI
{
    LlambaAI animal;

    Timer timer;

    public LlambaRestingState(string name, T holder, FSMManager<T> stateManager) : base(name, holder, stateManager)
    {
        animal = (LlambaAI)GetHolder();

        // The int overload gives 0–4, so the rest lasts 1–5 seconds, chosen once per instance.
        timer = new Timer(1 + UnityEngine.Random.Range(0, 5));
    }

    public override void Enter()
    {
        int idleSelector = Random.Range(1, 4);
        // The int overload excludes 4, giving 1–3.
        animal.Animator.SetFloat("idleAnim", idleSelector);

        timer.Start();
    }

    public override void Exit()
    {
    }

    // This is what's tested to determine if "this" state is the appropriate one to use.
    // To move to another state, return the key that represents it.
    public override string Reason()
    {
        // A fixed 5 here, separate from fleeThreshold.
        if (Vector3.Distance(animal.CachedTransform.position, Player.Instance.CachedTransform.position) < 5)
        {
            return "Fleeing";
        }

        // Proximity is checked before the timer, so fleeing wins over roaming.
        if (timer.ResetIfDone())
        {
            return "Roaming";
        }
        return Name;
    }

    public override void Act()
    {

    }

    public override void FixedAct()
    {

    }
}
