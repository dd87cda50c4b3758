/*
 * A fish animal whose Animator fires animation events only while the camera is within
 * animationEventRange. Its Splash plays a splash sound and places a pooled splash particle at the
 * fish joint.
 */
using UnityEngine;

public class Fish : Animal {
	[SerializeField] private GameObject splashParticle;
	[SerializeField] private Transform fishJoint;

	private Animator animator;

	[SerializeField] float animationEventRange = 50f;

	private void Awake(){
		animator = GetComponent<Animator>();
	}

	public void Update(){
		float distance = Vector3.Distance(Singleton<CameraController>.Instance.CachedTransform.position, transform.position);
	
		// This is re-checked every frame. With the default range of 50, a fish 60 units from the
		// camera sends no animation events.
		animator.fireEvents = distance < animationEventRange;
	}

	void Splash(){
		DarkTonic.MasterAudio.MasterAudio.PlaySound3DAtTransformAndForget("sfx_WAV_creature_frogs_splash", gameObject.transform);

		var splash = Singleton<ObjectPool>.Instance.GetObjectForType(splashParticle.name, true);

		if(splash != null){
			splash.transform.position = fishJoint.position;
		}
	}
}
