/*
 * Transitions the MixerManager's mixer to a configured snapshot over transitionTime seconds
 * whenever a collider with a Player component enters this trigger.
 */
using UnityEngine;
using UnityEngine.Audio;
using WelviDex.Extensions;

public class TransitionToSnapshot : MonoBehaviour
{
    [SerializeField] private float transitionTime;
    [SerializeField] private AudioMixerSnapshot snapShot;

    private AudioMixer mixer;

	private void Start ()
    {
        mixer = MixerManager.instance.Mixer;
	}

    private void OnTriggerEnter(Collider other)
    {
        Player player = other.gameObject.GetComponent<Player>();
        if (player != null)
        {
            // Looks the snapshot up by name on the manager's mixer through an extension method.
            mixer.TransitionToSnapshot(snapShot.name, transitionTime);
        }
    }
}
