/*
 * Abstract puzzle that is itself an IPuzzleObjective and completes when its child objectives are
 * all done. Start subscribes to each objective and sorts it into the completed or uncompleted
 * list, and the event handlers move objectives between the two lists. Completion runs as a Timing
 * coroutine: an optional delay, the UnityEvent, a quest continue or set, then OnCompleted. Raising
 * OnCompleted lets a puzzle serve as an objective of another puzzle.
 */
using System;
using System.Collections.Generic;
using WelviDex.Extensions;
using MovementEffects;
using UnityEngine;
using UnityEngine.Events;

[Serializable]
public abstract class Puzzle : MonoBehaviour, IPuzzleObjective
{
    [SerializeField]
    private bool completed = false;
    [SerializeField]
    private IPuzzleObjectiveContainer[] objectives;

    [Header("On Completion")]
    [SerializeField]
    private float delay = 0f;
    [SerializeField]
    private UnityEvent onCompletion;

    [SerializeField]
    private Quests.QuestReference questReference;
    public Quests.QuestReference QuestReference { get { return questReference; } }

    [Space(10)]
    [SerializeField]
    private bool questDependencyOnAwake = false;
    [SerializeField]
    private Quests.QuestReference depencyQuest;

    private Timing timing;
    /// <summary>
    /// After Start each non-null objective sits in one of these lists. The Move methods shift an
    /// objective only when it is found in the source list, so repeated or unknown events change
    /// nothing.
    /// </summary>
    private List<IPuzzleObjective> uncompletedObjectives;
    private List<IPuzzleObjective> completedObjectives;

    public UnityEvent OnCompletion { get { return onCompletion; } protected set { onCompletion = value; } }
    public IPuzzleObjectiveContainer[] Objectives { get { return objectives; } protected set { objectives = value; } }
    public bool Completed { get { return completed; } protected set { completed = value; } }

    protected virtual void Awake()
    {
        uncompletedObjectives = new List<IPuzzleObjective>(Objectives.Length);
        completedObjectives = new List<IPuzzleObjective>(Objectives.Length);

        // When set, Completed comes from the dependency quest before Start runs, and Start then
        // skips its own completion.
        if(questDependencyOnAwake)
        {
            Completed = Quests.QuestManager.Resolve(depencyQuest);
        }

        // A new Timing is added per puzzle; Complete and DoComplete run and delay the completion
        // coroutine on it.
        timing = gameObject.AddComponent<Timing>();
    }

    protected virtual void Start()
    {
        for (int i = 0; i < Objectives.Length; i++)
        {
            IPuzzleObjective objective = Objectives[i].Result;
            // Containers with a null Result are skipped, so they neither count toward completion
            // nor get handlers.
            if (objective != null)
            {
                objective.OnCompleted += OnObjectiveCompleted;
                objective.OnUncompleted += OnObjectiveUncompleted;
                // Objectives that are already complete when Start runs count as completed.
                if (objective.IsCompleted())
                {
                    completedObjectives.Add(objective);
                }
                else
                {
                    uncompletedObjectives.Add(objective);
                }
            }
        }

        // At least one completed objective is required. With no usable objectives both lists are
        // empty and Start does not complete the puzzle.
        if (!Completed && completedObjectives.Count > 0 && uncompletedObjectives.Count == 0)
        {
            Complete();
        }
    }

    protected virtual void Update()
    {}

    /// <summary>
    /// Unsubscribes from each non-null Result so the objectives stop calling this destroyed puzzle.
    /// </summary>
    private void OnDestroy()
    {
        for (int i = 0; i < Objectives.Length; i++)
        {
            IPuzzleObjective objective = Objectives[i].Result;
            if (objective != null)
            {
                objective.OnCompleted -= OnObjectiveCompleted;
                objective.OnUncompleted -= OnObjectiveUncompleted;
            }
        }
    }

    protected virtual void OnObjectiveUncompleted(IPuzzleObjective puzzleObjective)
    {
        MoveToUnCompleted(puzzleObjective);
    }

    protected virtual void OnObjectiveCompleted(IPuzzleObjective puzzleObjective)
    {
        MoveToCompleted(puzzleObjective);

        // Unlike Start, this ignores Completed, so an objective that is uncompleted and then
        // completed again runs Complete once more.
        if (uncompletedObjectives.Count == 0)
        {
            Complete();
        }
    }

    /// <summary>
    /// Moves the objective from the uncompleted objectives to the completed objectives.
    /// </summary>
    /// <param name="objective">A completed objective.</param>
    protected void MoveToCompleted(IPuzzleObjective objective)
    {
        if (uncompletedObjectives.Contains(objective))
        {
            uncompletedObjectives.Remove(objective);
            completedObjectives.Add(objective);
        }
    }
    protected void MoveToUnCompleted(IPuzzleObjective objective)
    {
        if (completedObjectives.Contains(objective))
        {
            completedObjectives.Remove(objective);
            uncompletedObjectives.Add(objective);
        }
    }
    

    protected virtual void Complete()
    {
        timing.RunCoroutineOnInstance(DoComplete(delay));
    }

    protected virtual IEnumerator<float> DoComplete(float delay)
    {
        if(delay != 0)
        {
            yield return timing.WaitForSecondsOnInstance(delay);
        }

        OnCompletion.Invoke();

        // Any other quest mode leaves the quest untouched.
        if(QuestReference.Mode == Quests.QuestReference.QuestMode.GraphAction)
        {
            Quests.QuestManager.Continue(QuestReference);
        }else if(QuestReference.Mode == Quests.QuestReference.QuestMode.QuestAction)
        {
            Quests.QuestManager.SetQuest(QuestReference);
        }

        // Completed is set after the event and quest calls, so listeners invoked above still see
        // the puzzle as not completed.
        Completed = true;

        RaiseOnCompleted(this);

    }
    public void InstantComplete()
    {
        Complete();
    }

    public bool IsCompleted()
    {
        return Completed;
    }

    public event Action<IPuzzleObjective> OnCompleted;
    public event Action<IPuzzleObjective> OnUncompleted;

    protected virtual void RaiseOnCompleted(IPuzzleObjective obj)
    {
        var handler = OnCompleted;
        if (handler != null)
        {
            handler(obj);
        }
    }
    protected virtual void RaiseOnUncompleted(IPuzzleObjective obj)
    {
        var handler = OnUncompleted;
        if (handler != null)
        {
            handler(obj);
        }
    }

}
