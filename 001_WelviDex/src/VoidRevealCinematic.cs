/*
 * After the base unsubscribes, builds a runner object and fades the west, east and north drone
 * mixer parameters on it, each called with 0.0001, 1 and fadeTime.
 */
using WelviDex;
using UnityEngine;

public class VoidRevealCinematic : AbstractCinematic {
    [SerializeField]
    private string westDroneParam;
    [SerializeField]
    private string eastDroneParam;
    [SerializeField]
    private string northDroneParam;
    [SerializeField]
    private float fadeTime = 1;
	//Reveal the sound drones from the shards
    protected override void OnFinishedPlaying(bool skipped) {
        base.OnFinishedPlaying(skipped);
        // The runner survives scene loads, so the three fades carry on even if this cinematic's
        // object is destroyed.
        GameObject gObj = new GameObject("CoroutineRunner");
        DontDestroyOnLoad(gObj);
        CoroutineStarter router = gObj.AddComponent<CoroutineStarter>();
        router.StartCoroutine(Extensions.FadeAudioMixerVolume(westDroneParam, 0.0001f, 1, fadeTime));
        router.StartCoroutine(Extensions.FadeAudioMixerVolume(eastDroneParam, 0.0001f, 1, fadeTime));
        router.StartCoroutine(Extensions.FadeAudioMixerVolume(northDroneParam, 0.0001f, 1, fadeTime));
    }
}
