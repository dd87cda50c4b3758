/*
 * Repeatedly plays a sound group at this object, waiting a random delay between minDelay and
 * maxDelay before each play.
 */
using DarkTonic.MasterAudio;

using UnityEngine;

public class PlaySoundGroupRandomDelay : MonoBehaviour
{
    [SerializeField] string soundGroup;

    [SerializeField] bool attachedToTransform;

    [SerializeField] private float minDelay = 1.0f;
    [SerializeField] private float maxDelay = 5.0f;

    private float timer;
    private float currentDelay;

    private void Start()
    {
        // The first wait is drawn here; each later wait is drawn right after a play.
        currentDelay = Random.Range(minDelay, maxDelay);
    }

    private void Update()
    {
        // Advances by TimeManager.GlobalDeltaTime rather than Unity's own delta time.
        timer += TimeManager.GlobalDeltaTime;

        if (timer > currentDelay)
        {
            if (soundGroup != null)
            {
                // Either follows the transform, or plays at its position at the moment of the
                // call.
                if (attachedToTransform)
                {
                    MasterAudio.PlaySound3DFollowTransformAndForget(soundGroup, gameObject.transform);
                }
                else
                {
                    MasterAudio.PlaySound3DAtTransformAndForget(soundGroup, gameObject.transform);
                }

                // Subtracting the delay keeps the overshoot: with a delay of 2 and a timer of 2.1,
                // the next wait counts from 0.1.
                timer -= currentDelay;
                currentDelay = Random.Range(minDelay, maxDelay);
            }
        }
    }
}
