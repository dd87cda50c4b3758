/*
 * Plays a MasterAudio sound group at this object's position whenever a collider tagged with
 * tagFilter enters the trigger. The default tag is Player.
 */
using DarkTonic.MasterAudio;
using UnityEngine;

public class PlaySoundGroupOnTrigger : MonoBehaviour {

    [SerializeField]
    private string SoundGroup;
    [SerializeField]
    private string tagFilter = "Player";

    void OnTriggerEnter(Collider other)
    {
        // There is no once-only guard, so every entry plays the sound again.
        if (other.tag == this.tagFilter)
        {
            MasterAudio.PlaySound3DAtTransformAndForget(this.SoundGroup, base.gameObject.transform, 1f, null, 0f, null);
        }
    }
}
