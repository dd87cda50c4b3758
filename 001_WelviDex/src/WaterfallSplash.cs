/*
 * When a player at least as fast as splashSpeedThreshold enters this trigger, takes a splash
 * effect from the pool. It places the effect at the player singleton's position and rotation,
 * plays it, and plays a one-shot 3D sound there.
 */
using DarkTonic.MasterAudio;
using UnityEngine;

public class WaterfallSplash : MonoBehaviour {
    [SerializeField]
    private GameObject playerSplashParticle;
    [SerializeField]
    private float splashSpeedThreshold = 1f;
    private ParticleSystem splashParticle;

    void OnTriggerEnter(Collider other) {
        Player player = other.GetComponent<Player>();
        // Comparing squared values avoids a square root: with threshold 1, speeds below 1 are
        // ignored.
        if (player == null || player.Velocity.sqrMagnitude < splashSpeedThreshold * splashSpeedThreshold) {
            return;
        }
        splashParticle = Singleton<ObjectPool>.Instance.GetObjectForType(playerSplashParticle.name, true).GetComponent<ParticleSystem>();
        splashParticle.transform.position = Player.Instance.CachedTransform.position;
        splashParticle.transform.rotation = Player.Instance.CachedTransform.rotation;
        splashParticle.Play();
        MasterAudio.PlaySound3DAtTransformAndForget("sfx_WAV_flyingThroughWater", Player.Instance.CachedTransform, 1f, null, 0, null);
    }
}
