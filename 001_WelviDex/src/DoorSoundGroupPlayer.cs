/*
 * Plays one of two configured MasterAudio sound groups, attached to this object's transform, when
 * PreOpen or Open is invoked. Start and Update are empty.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class DoorSoundGroupPlayer : MonoBehaviour
{
    [SerializeField] string openSoundGroup;
    [SerializeField] string preOpenSoundGroup;

    // Use this for initialization
    void Start () {
        
    }
    
    // Update is called once per frame
    void Update () {
        
    }

    void PreOpen()
    {
        // Each group is null-checked separately, so either sound can be left out on its own.
        if (preOpenSoundGroup != null)
            MasterAudio.PlaySound3DFollowTransformAndForget(preOpenSoundGroup, gameObject.transform);
    }

    void Open()
    {
        if(openSoundGroup != null)
            MasterAudio.PlaySound3DFollowTransformAndForget(openSoundGroup, gameObject.transform);
    }
}
