/*
 * Drives a NavMesh animal. It randomizes its size and plays a random clip from sounds on a
 * repeating timer. It also builds a state machine of Roaming, Resting and Follow states and ticks
 * it from Update and FixedUpdate. The states read Agent, Animator, CachedTransform and
 * attractionDistance from this component, so these must be ready before a state runs.
 */
using System;
using UnityEngine;
using UnityEngine.AI;

[RequireComponent(typeof(NavMeshAgent))]
public class GoatLlambaAI : MonoBehaviour
{
    /// <summary>
    /// Any value assigned here is replaced by the manager built in Start.
    /// </summary>
    [SerializeField]
    private FSMManager<GoatLlambaAI> stateManager = default;

    private NavMeshAgent agent = default;
    public NavMeshAgent Agent
    {
        get { return agent; }
        set { agent = value; }
    }

    private Animator animator = default;
    public Animator Animator
    {
        get { return animator; }
        set { animator = value; }
    }

    [SerializeField]
    private AudioClip[] sounds = default;

    private Timer soundTimer;

    private Transform cachedTransform = default;
    public Transform CachedTransform
    {
        get { return cachedTransform; }
    }

    public float attractionDistance = 15f;

    #region Unity Messages

    void Awake()
    {
        cachedTransform = transform;
    }

    private void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        animator = GetComponent<Animator>();
        float scale = UnityEngine.Random.Range(1.5f, 2f);
        transform.localScale = Vector3.one * scale;

        // Summing two 10–25 draws gives a delay between 20 and 50, clustered near 35 rather than
        // spread evenly.
        soundTimer = new Timer(UnityEngine.Random.Range(10f, 25f) + UnityEngine.Random.Range(10f, 25f));
        soundTimer.Start();

        stateManager = new FSMManager<GoatLlambaAI>("Main", this, null);
        stateManager.AddState(new GoatLlambaRoamState<GoatLlambaAI>("Roaming", this, stateManager));
        stateManager.AddState(new GoatLlambaRestingState<GoatLlambaAI>("Resting", this, stateManager));
        stateManager.AddState(new GoatLlambaFollowState<GoatLlambaAI>("Follow", this, stateManager));
    }

    private void Update()
    {
        animator.SetFloat("agentVelocity", agent.velocity.magnitude);
        // ResetIfDone is evaluated before the AudioSource lookup, so it runs every frame even on
        // objects without an AudioSource.
        if (soundTimer.ResetIfDone() && GetComponent<AudioSource>() != null)
        {
            soundTimer.Start();
            GetComponent<AudioSource>().clip = sounds[UnityEngine.Random.Range(0, sounds.Length)];
            GetComponent<AudioSource>().Play();
        }

        // Act runs before Reason, so the current state acts this frame before it may hand over to
        // another state.
        stateManager.Act();
        stateManager.Reason();
    }

    private void FixedUpdate()
    {
        stateManager.FixedAct();
    }
    #endregion
}
