/*
 * Singleton that decides when the game pauses, choosing among three modes: system, in-game and
 * lite. In each LateUpdate with nothing paused, it gathers the modes whose button was pressed and
 * whose condition holds, and if the game state allows pausing it pauses the candidate with the
 * highest priority. While a mode is paused, pressing its button can resume it. currentPausable
 * holds the single active pause, so at most one mode is paused at once. Losing window focus can
 * also pause the lite mode.
 */
using System.Collections.Generic;
using UnityEngine;

[SingletonName("_PauseHandler")]
public class PauseHandler : Singleton<PauseHandler>
{
    public enum PauseType
    {
        System,
        Ingame,
        Lite,

        /// <summary>
        /// COUNT is not a mode. Its value sizes the pausables array and the candidate list, so any
        /// new mode goes before it.
        /// </summary>
        COUNT
    }

    private IPausable[] pausables;

    private IPausable[] Pausables
    {
        get
        {
            // The array is built lazily on first use. Its order must match PauseType, because
            // GetPausable and OnApplicationFocus index it by enum value.
            if (pausables == null)
            {
                IPausable system = new SystemPausable(new PausableConfig()
                {
                    CanResumeWithPauseButton = true,
                    MinimumTimeAllowPause = 0.1f,
                    MinimumTimeAllowResume = 0.1f,
                    PauseButton = ActionSet.SystemPause
                });

                // The in-game and lite conditions are complementary: in-game applies only outside
                // cutscenes and dialogue, lite only inside them.
                IPausable ingame = new InGamePausable(new PausableConfig()
                {
                    CanResumeWithPauseButton = true,
                    MinimumTimeAllowPause = 0.1f,
                    MinimumTimeAllowResume = 0.1f,
                    PauseButton = ActionSet.GamePause,
                    Condition = () => !Cinema.IsPlaying && !IsInDialogue(),
                });

                // Priority 99 lets lite win over any other candidate with a lower priority.
                IPausable lite = new LitePausable(new PausableConfig()
                {
                    CanResumeWithPauseButton = true,
                    MinimumTimeAllowPause = 0.1f,
                    MinimumTimeAllowResume = 0.1f,
                    PauseButton = ActionSet.LitePause,
                    Priority = 99,
                    Condition = () => Cinema.IsPlaying || IsInDialogue()
                });

                pausables = new IPausable[(int)PauseType.COUNT] { system, ingame, lite };
            }

            return pausables;
        }
    }

    private IPausable currentPausable;


    private InterfaceActionSet actionSet;

    private InterfaceActionSet ActionSet
    {
        get
        {
            if (actionSet == null)
            {
                actionSet = ActionSets.GetSet<InterfaceActionSet>();
            }
            return actionSet;
        }
    }



    private IPausable pausableOnLostFocus;

    /// <summary>
    /// Pausing is refused during loading screens, teleport transitions or loads, respawns, and
    /// while another pause is active.
    /// </summary>
    public bool IsPausable => !LoadingScreen.IsOnLoadingScreen &&
        !Teleporter.Instance.IsTransitioning &&
        !Teleporter.Instance.IsLoading &&
        !Respawner.IsRespawning &&
        currentPausable == null;

    private DialogueBox dialogueBox;

    public static bool Initialized { get; private set; }

    protected override void Awake()
    {
        base.Awake();
        Initialized = true;

        // Capacity equals the number of modes, which is the most candidates one frame can produce.
        candidates = new List<IPausable>((int)PauseType.COUNT);

        GetPausable(PauseType.System, out pausableOnLostFocus);
    }

    private void Start()
    {
        dialogueBox = GameObject.FindObjectOfType<DialogueBox>();
    }

    protected override void OnDestroy()
    {
        Initialized = false;
        // Resuming on destroy keeps a pause from outliving the handler; SystemPausable, for one,
        // would otherwise leave Time.timeScale at 0.
        ResumeCurrent();
        base.OnDestroy();
    }

    private void LateUpdate()
    {
        if (currentPausable == null)
        {
            candidates.Clear();
            // hasPrio becomes true as soon as any candidate exists.
            bool hasPrio = false;

            for (int i = 0; i < Pausables.Length; i++)
            {
                var pausable = Pausables[i];
                if (pausable.PauseWasPressed && pausable.Config.Condition())
                {
                    hasPrio = true;
                    candidates.Add(pausable);
                }
            }

            if (hasPrio && IsPausable)
            {
                // Starting from -1 with a strict greater-than keeps the earliest of equal
                // priorities. Index 0 stays chosen if every priority is below 0.
                int prioIndex = 0;
                int prio = -1;
                for (int i = 0; i < candidates.Count; i++)
                {
                    if (candidates[i].Config.Priority > prio)
                    {
                        prioIndex = i;
                        prio = candidates[i].Config.Priority;
                    }
                }
                Pause(candidates[prioIndex]);
            }
        }

        else if (currentPausable.PauseWasPressed)
        {
            // A mode that cannot resume by its own button stays paused until Resume or
            // ResumeCurrent is called.
            if (currentPausable.Config.CanResumeWithPauseButton == false)
                return;

            // With no CanQuickResume delegate, resuming is allowed.
            bool resume = currentPausable.CanQuickResume == null ? true : currentPausable.CanQuickResume();

            if (resume)
                if (Resume(currentPausable))
                    CursorUtility.HideCursor();
        }
    }


    /// <summary>
    /// Only the mode's CanPause is checked here, not IsPausable, so direct callers skip the
    /// game-state checks. A refusal returns false and changes nothing.
    /// </summary>
    public bool Pause(IPausable pausable)
    {
        if (!pausable.CanPause)
            return false;

        currentPausable = pausable;
        pausable.Pause();
        return true;
    }

    /// <summary>
    /// Clearing currentPausable lets LateUpdate look for a new pause on the next frame.
    /// </summary>
    public bool Resume(IPausable pausable)
    {
        if (!pausable.CanResume)
            return false;

        currentPausable.Resume();
        currentPausable = null;
        return true;
    }

    /// <summary>
    /// Returns false when nothing is paused or the current mode refuses to resume, and hides the
    /// cursor only on success.
    /// </summary>
    public bool ResumeCurrent()
    {
        if (currentPausable != null)
        {
            if (Resume(currentPausable))
            {
                CursorUtility.HideCursor();
                return true;
            }
            return false;
        }
        return false;
    }

    public bool GetPausable(PauseType type, out IPausable pausable)
    {
        pausable = null;
        int index = (int)type;

        // Out-of-range values such as COUNT yield false and a null pausable.
        if (index > Pausables.Length - 1 || index < 0)
            return false;

        pausable = Pausables[index];
        return true;
    }

    public bool IsPaused()
    {
        return currentPausable != null;
    }

    public bool IsInDialogue()
    {
        // dialogueBox is looked up once in Start. Before that, or when none exists, dialogue never
        // counts as showing.
        if (dialogueBox == null)
        {
            return false;
        }
        else
        {
            return dialogueBox.IsShowing;
        }
    }

    void OnApplicationFocus(bool status)
    {
        // On focus loss, the lite mode is paused directly through Pause, without its button or
        // Condition.
        if (!status && Game.CanCurrentlyPause() && currentPausable == null)
        {
            IPausable pausable = Pausables[(int)PauseType.Lite];
            Pause(pausable);
        }

        // On regaining focus, the cursor is shown only if a pause is still active.
        if (status)
        {
            if (currentPausable != null && currentPausable.IsPaused)
                CursorUtility.ShowCursor();
            else
                CursorUtility.HideCursor();
        }
    }

    /// <summary>
    /// This list is cleared and refilled each frame rather than reallocated. It is created in
    /// Awake.
    /// </summary>
    private List<IPausable> candidates;
}
