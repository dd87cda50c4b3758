/*
 * Pauses by setting Time.timeScale to 0 and resumes by restoring 1, stamping times through the
 * base class and raising before and after events.
 */
using UnityEngine;

public class InGamePausable : BasicPausable
{
  public InGamePausable(PausableConfig config)
    : base(config)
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
