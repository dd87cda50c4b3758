/*
 * Base MonoBehaviour for cutscene players. It holds inspector flags for what happens before and
 * after a sequence, and entry points that do nothing by default. It also declares start and finish
 * events, which subclasses raise through the protected helpers.
 */
using UnityEngine;
using System;
using Quests;

public abstract class AbstractCinemaPlayer : MonoBehaviour
{
    protected const float SKIP_HOLD_TIME = 2;

    public QuestReference QuestReference => this.questReference;


    [SerializeField]
    protected bool autoPlay;

    [Space(10)]
    [SerializeField]
    private QuestReference questReference;

    [SerializeField]
    protected bool skippable = true;

    [Header("Before Sequence")]
    [SerializeField]
    protected bool hidePlayer = true;

    [Header("After Sequence")]
    [SerializeField]
    protected bool showPlayer = true;

    [SerializeField]
    protected bool enableMainCamera = true;

    [SerializeField]
    protected bool fadeIn = true;

    [SerializeField]
    protected float fadeTime = 1;

    [SerializeField]
    protected Color fadeColor = Color.black;


    public event Action OnStartedPlaying;

    public event Action<bool> OnFinishedPlaying;


    public virtual void HandleSkip() {

    }

    public virtual void PlaySequence() {

    }

    /// <summary>
    /// The default plays nothing and reports false; overrides decide when to report success.
    /// </summary>
    public virtual bool TryPlaySequence()
    {
        return false;
    }


    protected void RaiseOnStartedPlaying()
    {
        // The null check avoids invoking the event when no handler is subscribed.
        if(OnStartedPlaying != null) {
            OnStartedPlaying();
        }
    }

    protected void RaiseOnFinishedPlaying(bool value)
    {
        // The bool is passed through unchanged to every subscriber.
        if(OnFinishedPlaying != null) {
            OnFinishedPlaying(value);
        }
    }
}
