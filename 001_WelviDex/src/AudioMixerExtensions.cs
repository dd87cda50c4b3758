/*
 * Adds an AudioMixer extension that finds a snapshot by name and starts a timed transition to it,
 * doing nothing if the name matches no snapshot.
 */
using UnityEngine;
using UnityEngine.Audio;

public static class AudioMixerExtensions
{
    public static void TransitionToSnapshot(this AudioMixer mixer, string snapshotName, float transitionTime)
    {
        AudioMixerSnapshot snapshot = mixer.FindSnapshot(snapshotName);
        if (snapshot != null)
        {
            snapshot.TransitionTo(transitionTime);
        }
    }
}
