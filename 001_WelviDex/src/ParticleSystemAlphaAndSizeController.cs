/*
 * Scales the start alpha and start size of several particle systems by the public alpha and size
 * factors. Start snapshots each system's original values, and Update always multiplies those
 * originals, so the factors never compound across frames.
 */
using UnityEngine;

public class ParticleSystemAlphaAndSizeController : MonoBehaviour {
    #region Fields
    public float alpha;
    public float size;

    [SerializeField]
    private ParticleSystem[] particlesystems;
    private Color[] particleColors;
    private float[] particleSizes;
    #endregion

    void Start() {
        particleColors = new Color[particlesystems.Length];
        particleSizes = new float[particlesystems.Length];

        for (int i = 0; i < particlesystems.Length; i++) {
            particleColors[i] = particlesystems[i].startColor;
            particleSizes[i] = particlesystems[i].startSize;
        }
    }

    void Update() {
        for(int i = 0; i < particlesystems.Length; i++) {
            var th = particlesystems[i];
            var c = particleColors[i];
            // Example: original alpha 0.8 with alpha 0.5 gives 0.4; only alpha is scaled, and RGB
            // stay as captured.
            c.a *= alpha;
            th.startColor = c;
            th.startSize = particleSizes[i] * size;
        }
    }
}
