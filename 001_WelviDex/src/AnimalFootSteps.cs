/*
 * Plays the soundGroup sound through MasterAudio at soundOrigin when FootStep runs.
 * attachedToSource decides whether the sound follows that transform or stays where it started.
 */
using DarkTonic.MasterAudio;
using UnityEngine;

public class AnimalFootSteps : MonoBehaviour
{
    public string soundGroup;
    public Transform soundOrigin;
    public float volume = 1;
    public bool attachedToSource = true;

    void FootStep()
    {
        if (attachedToSource)
        {
            MasterAudio.PlaySound3DFollowTransformAndForget(soundGroup, soundOrigin, volume);
        }
        else
        {
            MasterAudio.PlaySound3DAtTransformAndForget(soundGroup, soundOrigin, volume);
        }
    }
}
