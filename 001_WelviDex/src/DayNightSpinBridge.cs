/*
 * Turns a bridge between two orientations, V and H, each by firing its own animator trigger and
 * playing the bridge-turn sound at the bridge. Spin goes to the other mode. SpinToV and SpinToH
 * are no-ops when the bridge is already in that mode, so a trigger and sound never fire twice in a
 * row.
 */
using DarkTonic.MasterAudio;
using UnityEngine;

public class DayNightSpinBridge : MonoBehaviour
{
    public enum Mode { V, H };

    [SerializeField]
    private AnimatorTrigger vTrigger;

    [SerializeField]
    private AnimatorTrigger hTrigger;

    [SerializeField]
    private Mode currentMode = Mode.H;
    public Mode CurrentMode { get { return currentMode; } }

    public void Spin()
    {
        if (currentMode == Mode.H)
        {
            SpinToV();
        }
        else if (currentMode == Mode.V)
        {
            SpinToH();
        }
    }

    public void SpinToV()
    {
        if (currentMode == Mode.V)
        {
            return;
        }

        vTrigger.SetTrigger();
        // The mode is updated together with the trigger, so CurrentMode reports the target
        // orientation while the animation plays.
        currentMode = Mode.V;

        MasterAudio.PlaySound3DFollowTransformAndForget("sfx_WAV_westTemple_bridgeTurn", gameObject.transform);
    }

    public void SpinToH()
    {
        if (currentMode == Mode.H)
        {
            return;
        }

        hTrigger.SetTrigger();
        currentMode = Mode.H;

        MasterAudio.PlaySound3DFollowTransformAndForget("sfx_WAV_westTemple_bridgeTurn", gameObject.transform);
    }
}
