using System;
using UnityEngine;

/// <summary>
/// Counts a length of game time (scaled) from when it was started.
/// </summary>
[Serializable]
public class Timer
{
    [SerializeField]
    private float length;

    private float startTime;

    public Timer()
    {
    }

    public Timer(float length)
    {
        this.length = length;
    }

    public float Length
    {
        get { return length; }
        set { length = value; }
    }

    /// <summary>
    /// Starts counting from now.
    /// </summary>
    public void Start()
    {
        startTime = Time.time;
    }

    /// <summary>
    /// Starts counting again from now.
    /// </summary>
    public void Reset()
    {
        Start();
    }

    /// <summary>
    /// Whether the length has passed since the timer was (last) started.
    /// </summary>
    public bool IsDone()
    {
        return Time.time - startTime >= length;
    }

    /// <summary>
    /// When the length has passed, starts again and answers true; otherwise false.
    /// </summary>
    public bool ResetIfDone()
    {
        if (!IsDone())
        {
            return false;
        }

        Start();
        return true;
    }
}
