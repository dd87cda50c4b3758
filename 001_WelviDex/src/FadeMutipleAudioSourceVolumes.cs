/*
 * FadeAudioSources starts one fade coroutine for each listed AudioSource, each going from
 * volumeStart to volumeEnd over fadeDuration.
 */
using UnityEngine;

public class FadeMutipleAudioSourceVolumes : MonoBehaviour {

    [SerializeField]
    private AudioSource[] audioSources;

    [SerializeField]
    private float volumeStart;

    [SerializeField]
    private float volumeEnd;

    [SerializeField]
    private float fadeDuration;

	private void Start () {
		
	}
	
	private void Update () {
		
	}

    public void FadeAudioSources()
    {
        foreach (AudioSource audioSouce in audioSources)
        {
            // The fades run in parallel and belong to this component, so deactivating its
            // GameObject stops all of them.
            this.StartCoroutine(Extensions.FadeAudioSourceVolume(audioSouce, this.volumeStart, this.volumeEnd, this.fadeDuration));
        }
    }
}
