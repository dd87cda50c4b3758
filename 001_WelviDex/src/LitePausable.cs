/*
 * Freezes the game with timeScale 0 on Pause and restores 1 on Resume, raising before and after
 * events around each change.
 */
using UnityEngine;

public class LitePausable : BasicPausable
{
  public LitePausable(PausableConfig config)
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
