/*
 * Moves its own transform between two local positions at a fixed speed and tracks which end it
 * rests at. Elevate starts a coroutine from the current stop to the other one. The mode switches
 * only on arrival, so it still names the stop being left during motion. OnStartElevation and
 * OnEndElevation bracket each move, and optional move and stop sounds fade and play around it.
 */
using System;
using System.Collections;
using WelviDex.Extensions;
using UnityEngine;

public class Elevator : MonoBehaviour
{
    public enum Mode
    {
        High,
        Low
    }

    [SerializeField]
    private Mode currentMode;

    [SerializeField]
    private AudioSource moveSound;
    
    [SerializeField]
    private AudioSource stopSound;

    /// <summary>
    /// Local-space positions compared directly in ElevateTo, so the end of a move must equal one of
    /// them exactly.
    /// </summary>
    public Vector3 highStop;
    public Vector3 lowStop;

    public float elevationSpeed = 5f;

    public event Action<ElevatorEventArgs> OnStartElevation;
    public event Action<ElevatorEventArgs> OnEndElevation;
    
    public Mode CurrentMode
    {
        get
        {
            return this.currentMode;
        }
    }

    /// <summary>
    /// Does nothing when already in the requested mode; otherwise it toggles.
    /// </summary>
    public void Elevate(Mode mode)
    {
        if (this.CurrentMode == mode)
        {
            return;
        }

        this.Elevate();
    }

    public void Elevate()
    {
        if (this.CurrentMode == Mode.High)
        {
            this.StartCoroutine(this.ElevateTo(this.transform, this.highStop, this.lowStop, this.elevationSpeed));
        }
        else if (this.CurrentMode == Mode.Low)
        {
            this.StartCoroutine(this.ElevateTo(this.transform, this.lowStop, this.highStop, this.elevationSpeed));
        }
    }

    /// <summary>
    /// transitionTime acts as a speed: each frame moves at most transitionTime times the global
    /// delta time, for example 5 × 0.02 = 0.1 units. MoveTowards lands exactly on end, so the
    /// inequality loop ends. By the time OnEndElevation fires, currentMode already holds the new
    /// mode, so both modes in its arguments are equal.
    /// </summary>
    private IEnumerator ElevateTo(Transform t, Vector3 start, Vector3 end, float transitionTime)
    {
        var targetMode = end == this.lowStop ? Mode.Low : Mode.High;
        
        if (this.OnStartElevation != null)
        {
            this.OnStartElevation(new ElevatorEventArgs(this, this.CurrentMode, targetMode));
        }

        t.localPosition = start;

        if (this.moveSound != null)
        {
            this.StartCoroutine(Extensions.Chain(this, new IEnumerator[]
            {
                Extensions.Action(() => { this.moveSound.Play(); }),
                this.moveSound.FadeAudioSourceVolume(0f, 1f, 0.1f)
            }));
        }

        while (t.localPosition != end)
        {
            t.localPosition = Vector3.MoveTowards(t.localPosition, end, transitionTime * TimeManager.GlobalDeltaTime);
            yield return new WaitForEndOfFrame();
        }

        if (this.moveSound != null)
        {
            this.StartCoroutine(Extensions.Chain(this, new IEnumerator[]
            {
                this.moveSound.FadeAudioSourceVolume(1f, 0f, 0.1f),
                Extensions.Action(() => { this.moveSound.Stop(); })
            }));
        }

        if (this.stopSound != null)
        {
            this.stopSound.Play();
        }

        t.localPosition = end;
        this.currentMode = targetMode;
        if (this.OnEndElevation != null)
        {
            this.OnEndElevation(new ElevatorEventArgs(this, this.CurrentMode, targetMode));
        }
    }
}
