/*
 * Base for faders. It lazily caches the sibling AudioSource and the first enabled AudioListener in
 * the scene for subclasses to use.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public abstract class AudioSourceFader : MonoBehaviour
{
    private AudioSource audioSource;
    private AudioListener audioListener;

    protected AudioSource AudioSource
    {
        get
        {
            if( audioSource == null )
            {
                audioSource = GetComponent< AudioSource >();
            }
            return audioSource;
        }
    }

    protected AudioListener AudioListener
    {
        get
        {
            if( audioListener == null )
            {
                // When no enabled listener exists, this stays null and the scene search runs again
                // on every access until one is found.
                audioListener = GetAudioListener();
            }
            return audioListener;
        }
    }

    private AudioListener GetAudioListener()
    {
        AudioListener[] listeners = FindObjectsOfType< AudioListener >();
        // FindObjectsOfType returns only active objects, and the enabled check also skips disabled
        // listener components.
        foreach( AudioListener listener in listeners )
        {
            if( listener.enabled == false )
            {
                continue;
            }
            return listener;
        }
        return null;
    }
}
