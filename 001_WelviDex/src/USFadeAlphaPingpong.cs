/*
 * Sequencer event that hands a fade to the camera controller's camera when fired. The other
 * overrides are empty, so stopping, undoing or ending the sequence does not reverse the fade.
 */
using WellFired;
using UnityEngine;

[USequencerEvent("Camera/Fade Alpha Pingpong")]
[USequencerFriendlyName("Fade Alpha Pingpong")]
[USequencerEventHideDuration]
public class USFadeAlphaPingpong : USEventBase
{
    [SerializeField]
    private Color firstColor;

    [SerializeField]
    private Color secondColor;

    [SerializeField]
    private float transitionTime;

    [SerializeField]
    private float delay;

	public override void FireEvent()
	{
        var cameraController = Singleton<CameraController>.Instance;
        // The alpha range is fixed at 0 to 1; only the timing and the two colors come from the
        // serialized fields.
        cameraController.Camera.FadeAlphaPingpong(0f, 1f, transitionTime, delay, firstColor, secondColor);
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
