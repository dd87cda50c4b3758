/*
 * Sequencer event that fades a named audio mixer parameter from start to end over the event's
 * Duration, by running a coroutine on this component.
 */
using UnityEngine;
using UnityEngine.Audio;
using WellFired;

[USequencerFriendlyName("Fade Audio Mixer Parameter")]
[USequencerEvent("Audio Mixer/Fade Parameter")]
public class USFadeMixerParam : USEventBase
{
    [SerializeField]
    private AudioMixer audioMixer;

    [SerializeField]
    private string parameterName;

	[SerializeField]
	private float start;

    [SerializeField]
    private float end;

	public override void FireEvent()
	{
        // Skipped outside play mode, so editor previews of the sequence fire the event without
        // starting the fade.
        if (Application.isPlaying) {
            StartCoroutine(Extensions.FadeAudioMixerParam(parameterName, start, end, Duration));
        }
	}

	public override void StopEvent()
	{
	}

	public override void UndoEvent()
	{
	}

	public override void ProcessEvent(float runningTime)
	{
	}

	public override void EndEvent()
	{
	}
}
