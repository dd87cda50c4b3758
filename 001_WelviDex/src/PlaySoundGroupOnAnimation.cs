/*
 * Plays one of three configured sound groups as a 3D sound attached to this object, through three
 * parameterless methods, one per group.
 */
using UnityEngine;

using DarkTonic.MasterAudio;

public class PlaySoundGroupOnAnimation : MonoBehaviour
{
    [SerializeField] private string soundGroup1;
    [SerializeField] private string soundGroup2;
    [SerializeField] private string soundGroup3;

    private void Sound01()
    {
        // The sound follows the transform as it moves, and no handle is kept, so it cannot be
        // stopped from here.
        if (soundGroup1 != null)
            MasterAudio.PlaySound3DFollowTransformAndForget(soundGroup1, gameObject.transform);
    }

    private void Sound02()
    {
        if (soundGroup2 != null)
            MasterAudio.PlaySound3DFollowTransformAndForget(soundGroup2, gameObject.transform);
    }

    private void Sound03()
    {
        if (soundGroup3 != null)
            MasterAudio.PlaySound3DFollowTransformAndForget(soundGroup3, gameObject.transform);
    }
}
