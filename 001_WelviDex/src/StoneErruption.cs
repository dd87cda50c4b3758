/*
 * Play turns on emission of the swirl and stones Particle Playground systems together, and Stop
 * turns both off together.
 */
using UnityEngine;
using ParticlePlayground;
using WelviDex;

public class StoneErruption : MonoBehaviour {
    #region Fields
    [SerializeField]
    private PlaygroundParticlesC swirl;
    [SerializeField]
    private PlaygroundParticlesC stones;
    #endregion

    #region Methods
    public void Play() {
        swirl.emit = true;
        stones.emit = true;
    }

    public void Stop() {
        swirl.emit = false;
        stones.emit = false;
    }
    #endregion
}
