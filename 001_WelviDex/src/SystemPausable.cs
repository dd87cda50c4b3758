/*
 * Pause mode that freezes game time. Pausing sets Time.timeScale to 0 and resuming sets it to 1,
 * with before and after events raised around each change.
 */
using UnityEngine;

public class SystemPausable : BasicPausable
{
    public SystemPausable (PausableConfig config) : base (config)
    {
    }

    public override void Pause()
    {
        base.Pause();
        RaiseOnBeforePause();
        IsPaused = true;
        
        Time.timeScale = 0.0f;

        RaiseOnAfterPause();
    }

    public override void Resume()
    {
        base.Resume();
        RaiseOnBeforeResume();
        IsPaused = false;
        
        Time.timeScale = 1.0f;

        RaiseOnAfterResume();
    }
}
