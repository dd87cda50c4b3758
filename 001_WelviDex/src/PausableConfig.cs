/*
 * Settings for a pausable: the minimum gaps between pause and resume, the pause input action, a
 * priority that defaults to 1, and a condition that defaults to always true.
 */
using System;
using InControl;

public class PausableConfig
{
  private Func<bool> condition = () => true;
  private int priority = 1;

  public float MinimumTimeAllowResume { get; set; }

  public float MinimumTimeAllowPause { get; set; }

  public bool CanResumeWithPauseButton { get; set; }

  public PlayerAction PauseButton { get; set; }

  public int Priority
  {
    get { return priority; }
    set { priority = value; }
  }

  public Func<bool> Condition
  {
    get { return condition; }
    set { condition = value; }
  }
}
