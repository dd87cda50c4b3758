/*
 * Checks button presses against an ordered list of steps and lights the panel to show progress. It
 * completes as a puzzle objective once every step has been pressed in order. Start subscribes to
 * the machine's button event and sets the first step's light pulsing. Each correct press marks
 * that light complete and moves the pulse on. A wrong press after the first correct one resets to
 * the start and flashes the panel. The final correct press unsubscribes, flashes success on every
 * panel light and raises the completion events.
 */
using UnityEngine;

public class LightSequence : MonoBehaviour, IPuzzleObjective
{
    public event System.Action OnSequenceComplete;
    public event System.Action OnSequenceFailed;

    [SerializeField] private LightSequenceStep[] steps;
    [SerializeField] private LightSequenceMachine machine;
    [SerializeField] private LightSequencePanel panel;

    /// <summary>
    /// Index into steps of the button expected next. It only moves forward one step at a time or
    /// back to 0.
    /// </summary>
    private int currentSequenceIndex;
    private bool sequenceIsStarted;
    private bool isComplete;

    public bool SequenceIsStarted
    {
        get { return sequenceIsStarted; }
    }

    public bool IsComplete
    {
        get
        {
            return isComplete;
        }
    }

    private void Start()
    {
        // Without a machine nothing is subscribed, and the sequence can never progress.
        if (machine != null)
        {
            machine.OnButtonActivated += OnButtonActivated;
            if (steps.Length >= 1)
            {
                steps[0].Light.Next();
            }
        }
    }

    /// <summary>
    /// A wrong press before the first correct one is ignored rather than treated as a failure.
    /// </summary>
    private void OnButtonActivated(LightSequenceIdentifier lightSequenceIdentifier)
    {
        if (CompareNext(lightSequenceIdentifier))
        {
            Progress();
        }
        else if (SequenceIsStarted)
        {
            Fail();
        }
    }

    private bool CompareNext(LightSequenceIdentifier with)
    {
        if (currentSequenceIndex < 0 || currentSequenceIndex >= steps.Length) return false;
        var inSteps = steps[currentSequenceIndex].Identifier;
        return inSteps == with;
    }

    private void Progress()
    {
        steps[currentSequenceIndex].Light.Complete();
        // With three steps, correct presses at indexes 0 and 1 advance, and the press at index 2
        // completes the sequence instead of advancing.
        if (currentSequenceIndex == steps.Length - 1)
        {
            Complete();
        }
        else
        {
            currentSequenceIndex++;
            steps[currentSequenceIndex].Light.Next();
            if (!SequenceIsStarted)
            {
                sequenceIsStarted = true;
            }
        }
    }

    private void Fail()
    {
        currentSequenceIndex = 0;
        if (panel != null)
        {
            var startStep = steps[0];
            for (var i = 0; i < panel.SequenceLights.Length; i++)
            {
                var p = panel.SequenceLights[i];
                // The first step's light goes back to pulsing after the fail flash. Every other
                // light goes back to its default.
                if (p == startStep.Light)
                {
                    p.FailThenNext();
                }
                else
                {
                    p.FailThenDefault();
                }
            }
        }
        sequenceIsStarted = false;
        RaiseOnSequenceFailed();
    }

    private void Complete()
    {
        machine.OnButtonActivated -= OnButtonActivated;
        if (panel != null)
        {
            for (var i = 0; i < panel.SequenceLights.Length; i++)
            {
                var p = panel.SequenceLights[i];
                p.Success();
            }
        }
        isComplete = true;
        RaiseOnCompleted(this);
        RaiseOnSequenceCompleted();
    }

    private void RaiseOnSequenceFailed()
    {
        if (OnSequenceFailed != null)
        {
            OnSequenceFailed();
        }
    }

    private void RaiseOnSequenceCompleted()
    {
        if (OnSequenceComplete != null)
        {
            OnSequenceComplete();
        }
    }

    #region IPuzzleObjective implementation

    public bool IsCompleted()
    {
        return isComplete;
    }

    public event System.Action<IPuzzleObjective> OnCompleted;
    public event System.Action<IPuzzleObjective> OnUncompleted;

    protected virtual void RaiseOnUncompleted(IPuzzleObjective obj)
    {
        var handler = OnUncompleted;
        if (handler != null) handler(obj);
    }

    protected virtual void RaiseOnCompleted(IPuzzleObjective obj)
    {
        var handler = OnCompleted;
        if (handler != null) handler(obj);
    }

    #endregion
}
