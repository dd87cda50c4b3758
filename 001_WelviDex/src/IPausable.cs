using System;

/// <summary>
/// A pause mode: whether it may pause or resume now, its state and the events around pausing and
/// resuming.
/// </summary>
public interface IPausable
{
    event Action OnBeforePause;

    event Action OnAfterPause;

    event Action OnBeforeResume;

    event Action OnAfterResume;

    PausableConfig Config { get; set; }

    bool IsPaused { get; set; }

    bool CanPause { get; }

    bool CanResume { get; }

    Func<bool> CanQuickResume { get; set; }

    float LastPause { get; set; }

    float LastResume { get; set; }

    bool PauseWasPressed { get; }

    void Pause();

    void Resume();
}
