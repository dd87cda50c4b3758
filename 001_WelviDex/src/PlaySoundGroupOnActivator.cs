/*
 * PlaySoundGroup plays a MasterAudio sound group at soundOrigin at the given volume. With
 * AttachedTosource set, the sound follows the transform as it moves; otherwise it stays where the
 * transform was when it started.
 */
using DarkTonic.MasterAudio;
using UnityEngine;

public class PlaySoundGroupOnActivator : MonoBehaviour {

    public string soundGroup;
    public Transform soundOrigin;
    public float volume = 1f;

    public bool AttachedTosource = true;

    void Start () {
	
	}
	
	void Update () {
	
	}

    public void PlaySoundGroup()
    {
        if(AttachedTosource)
        {
            MasterAudio.PlaySound3DFollowTransformAndForget(soundGroup, soundOrigin, volume, null, 0f, null);
        }
        else
        {
            MasterAudio.PlaySound3DAtTransformAndForget(soundGroup, soundOrigin, volume, null, 0f, null);
        }
    }
}
