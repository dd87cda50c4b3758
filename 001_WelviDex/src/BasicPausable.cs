/*
 * Tracks a pause state with a time gate: Pause and Resume stamp the current unscaled time, and
 * CanPause and CanResume turn true only once the configured minimum gap has passed since the
 * opposite action. Subclasses call the base method first so the stamp is taken, then use the
 * protected Raise helpers to fire the events around their own state change.
 */
using System;
using UnityEngine;

public abstract class BasicPausable : IPausable
{
  protected BasicPausable(PausableConfig config)
  {
    Config = config;
  }

  public event Action OnBeforePause;
  public event Action OnAfterPause;
  public event Action OnBeforeResume;
  public event Action OnAfterResume;

  public PausableConfig Config { get; set; }

  public bool IsPaused { get; set; }

  public bool CanPause
  {
    // Unscaled time keeps running while timeScale is 0; with LastResume 10 and a 0.5 gap, pausing
    // is allowed only after 10.5.
    get { return Time.unscaledTime > LastResume + Config.MinimumTimeAllowPause; }
  }

  public bool CanResume
  {
    get { return Time.unscaledTime > LastPause + Config.MinimumTimeAllowResume; }
  }

  public Func<bool> CanQuickResume { get; set; }

  public float LastPause { get; set; }

  public float LastResume { get; set; }

  public bool PauseWasPressed
  {
    get { return Config.PauseButton.WasPressed; }
  }

  public virtual void Pause()
  {
    LastPause = Time.unscaledTime;
  }

  public virtual void Resume()
  {
    LastResume = Time.unscaledTime;
  }

  protected void RaiseOnBeforePause()
  {
    if (OnBeforePause != null)
    {
      OnBeforePause();
    }
  }

  protected void RaiseOnAfterPause()
  {
    if (OnAfterPause != null)
    {
      OnAfterPause();
    }
  }

  protected void RaiseOnBeforeResume()
  {
    if (OnBeforeResume != null)
    {
      OnBeforeResume();
    }
  }

  protected void RaiseOnAfterResume()
  {
    if (OnAfterResume != null)
    {
      OnAfterResume();
    }
  }
}
