/*
 * At Start, replaces each AudioSource's mixer group on this object with the group of the same name
 * held by the MixerManager.
 */
using UnityEngine;
using UnityEngine.Audio;

using Logger = WelviDex.Logger.Logger;

public class SetAudioGroupFromMixerManager : MonoBehaviour
{
    private void Start()
    {
        var components = GetComponents<AudioSource>();
        for(var i = 0; i < components.Length; ++i)
        {
            // Sources with no group are logged and left as they are, because the lookup needs the
            // group's name.
            if(components[i].outputAudioMixerGroup == null)
            {
                Logger.Log(name + " wants to get a mixer group from the mixer manager, but it doesn't have a group assigned to it.");
                continue;
            }
            components[i].outputAudioMixerGroup = MixerManager.instance.GetGroup(components[i].outputAudioMixerGroup.name);
        }
    }
}
