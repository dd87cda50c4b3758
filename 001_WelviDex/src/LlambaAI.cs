/*
 * Controls a llama on the NavMesh. It randomizes its scale and plays a random clip on a 20–50
 * timer. It also runs a state machine of Resting, Roaming, Fleeing and Following states, ticked
 * from Update and FixedUpdate. The states reach back through Agent, Animator, CachedTransform,
 * fleeThreshold, soundTimer and PlaySound, which is why these are public.
 */
using System;
using WelviDex.Extensions;
using UnityEngine;
using UnityEngine.AI;

[RequireComponent(typeof(NavMeshAgent))]
public class LlambaAI : MonoBehaviour
{
    #region Fields

    /// <summary>
    /// Public so the flee state can reset it. NonSerialized keeps it out of serialization, since
    /// Start creates it.
    /// </summary>
    [NonSerialized]
    public Timer soundTimer;

    [SerializeField]
    private FSMManager<LlambaAI> stateManager = default;

    private NavMeshAgent agent = default;

    private Animator animator = default;

    [SerializeField]
    private AudioClip[] sounds = default;

    private Transform cachedTransform = default;
    #endregion

    #region Properties
    public NavMeshAgent Agent
    {
        get { return agent; }
        set { agent = value; }
    }

    public Animator Animator
    {
        get { return animator; }
        set { animator = value; }
    }

    public Transform CachedTransform
    {
        get { return cachedTransform; }
    }
    #endregion

    /// <summary>
    /// Distance under which Roaming switches to Fleeing, and at or beyond which Fleeing may end.
    /// </summary>
    public float fleeThreshold = 5;

    #region Unity Messages

    void Awake()
    {
        cachedTransform = transform;
    }

    private void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        animator = GetComponent<Animator>();
        var scale = UnityEngine.Random.Range(1.5f, 2f);
        cachedTransform.localScale = Vector3.one * scale;

        // Two 10–25 draws summed give a delay between 20 and 50, most often near 35.
        soundTimer = new Timer(UnityEngine.Random.Range(10f, 25f) + UnityEngine.Random.Range(10f, 25f));
        soundTimer.Start();

        stateManager = new FSMManager<LlambaAI>("Main", this, null);
        stateManager.AddState(new LlambaRestingState<LlambaAI>("Resting", this, stateManager));
        stateManager.AddState(new LlambaRoamState<LlambaAI>("Roaming", this, stateManager));
        stateManager.AddState(new LlambaFleeState<LlambaAI>("Fleeing", this, stateManager));
        stateManager.AddState(new LlambaFollowState<LlambaAI>("Following", this, stateManager));
    }

    private void Update()
    {
        animator.SetFloat("agentVelocity", agent.velocity.magnitude);

        if (soundTimer.ResetIfDone() && GetComponent<AudioSource>() != null)
        {
            soundTimer.Start();
            PlaySound();
        }

        // Act runs before Reason, so the state that is current at the start of the frame does this
        // frame's work.
        stateManager.Act();
        stateManager.Reason();
    }

    /// <summary>
    /// Does not check for an AudioSource itself, so callers test for one first.
    /// </summary>
    public void PlaySound()
    {
        GetComponent<AudioSource>().clip = sounds[UnityEngine.Random.Range(0, sounds.Length)];
        GetComponent<AudioSource>().Play();
    }

    private void FixedUpdate()
    {
        stateManager.FixedAct();
    }
    #endregion

    public void RandomIdle()
    {
        // The int overload excludes the upper bound, so idleAnim gets 1, 2 or 3.
        int idleSelector = UnityEngine.Random.Range(1, 4);
        animator.SetFloat("idleAnim", idleSelector);
    }
}
