/*
 * Plays every assigned particle system when PlayParticle runs; being private, it is reached only
 * through name-based calls such as animation events.
 */
using ParticlePlayground;
using UnityEngine;

public class ParticlesOnAnimationEvent : MonoBehaviour {
    [SerializeField]
    private ParticleSystem[] particleSystems;

    private void PlayParticle() {
        foreach(ParticleSystem system in particleSystems) {
            system.Play();
        }
    }
}
