/*
 * Starts this object's AudioSource clip from a random position, optionally with a random pitch
 * between 0.8 and 1.2, so several sources with the same clip start at different points.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class StartSoundAtRandomTime : MonoBehaviour
{
    private AudioSource audioSource;

    public bool randomPitch = true;

    private void Start()
    {
        audioSource = gameObject.GetComponent<AudioSource>();

        // Without a clip, nothing is played and the pitch stays as it was.
        if(audioSource.clip != null)
        {
            float time = Random.Range(0.0f, audioSource.clip.length);

            if(randomPitch)
            {
                float pitch = Random.Range(0.8f, 1.2f);
                audioSource.pitch = pitch;
            }

            audioSource.time = time;
            audioSource.Play();
        }
    }
}
