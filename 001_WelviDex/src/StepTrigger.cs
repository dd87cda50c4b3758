/*
 * Raises inspector-assigned UnityEvents when a collider carrying a Player component enters or
 * leaves this trigger, with extra events on the first enter and the first exit. While more player
 * enters than exits have been counted, Update invokes the stay event once per frame.
 */
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Events;

public class StepTrigger : MonoBehaviour
{
    /// <summary>
    /// Lifetime counts of player enters and exits; they are never reset, so each first-time event
    /// fires at most once.
    /// </summary>
    private int enters = 0;
    private int exits = 0;

    [Header("Enter"), SerializeField, UsedImplicitly]
    protected UnityEvent onStepEnter;
    [SerializeField, UsedImplicitly]
    protected UnityEvent onStepEnterFirstTime;

    [Header("Stay"), Space(10), SerializeField, UsedImplicitly]
    protected UnityEvent onStepStay;

    [Header("Exit"), Space(10), SerializeField, UsedImplicitly]
    protected UnityEvent onStepExit;
    [SerializeField, UsedImplicitly]
    protected UnityEvent onStepExitFirstTime;

    public void Update()
    {
        // Stay fires once per frame however many counted player colliders are inside; non-player
        // colliders never change the counts.
        if(enters > exits) {
            OnTriggerStay();
        }
    }

    public void OnTriggerStay()
    {
        onStepStay.Invoke();
    }

    public void OnTriggerEnter(Collider other)
    {
        var player = other.GetComponent<Player>();
        if (player != null)
        {
            // Checked before the increment, so on the very first entry onStepEnterFirstTime fires
            // before onStepEnter.
            if (enters == 0)
            {
                onStepEnterFirstTime.Invoke();
            }

            onStepEnter.Invoke();

            enters++;
        }
    }

    public void OnTriggerExit(Collider other)
    {
        var player = other.GetComponent<Player>();
        if (player != null)
        {
            // Same ordering for exits: onStepExitFirstTime runs before onStepExit on the first
            // counted exit only.
            if (exits == 0)
            {
                onStepExitFirstTime.Invoke();
            }

            onStepExit.Invoke();

            exits++;
        }
    }
}
