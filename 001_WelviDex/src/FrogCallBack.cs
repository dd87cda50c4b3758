/*
 * Splash plays the frog splash sound at this object and activates the assigned particle object.
 */
using UnityEngine;

public class FrogCallBack : MonoBehaviour {
	[SerializeField] private GameObject splashParticle;

	void Splash(){
		DarkTonic.MasterAudio.MasterAudio.PlaySound3DAtTransformAndForget("sfx_WAV_creature_frogs_splash", gameObject.transform);

		splashParticle.SetActive(true);
	}
}
