/*
 * Holds the game's AudioMixer as a persistent singleton. The first instance claims the static
 * field and survives scene loads; any later instance destroys its own GameObject.
 */
using UnityEngine;
using UnityEngine.Audio;

public class MixerManager : MonoBehaviour
{
    public static MixerManager instance;

    [SerializeField] AudioMixer mixer;

    public AudioMixer Mixer { get { return mixer; } }

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Debug.Log("A MixerManager already exists");
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);
    }
    
    /// <summary>
    /// Returns null when the search finds no group, so callers must check before using the result.
    /// </summary>
    public AudioMixerGroup GetGroup(string groupName)
    {
        AudioMixerGroup[] result = mixer.FindMatchingGroups(groupName);
        if (result == null || result.Length == 0)
        {
            return null;
        }
        // Return first matching
        return result[0];
    }
}
