/*
 * Flickers the attached Light by sampling Perlin noise along time and mapping one sample onto both
 * the intensity and range bands, so brightness and reach rise and fall together. Each instance
 * picks a random seed row on Start, which keeps several lights out of step.
 */
using UnityEngine;

[RequireComponent(typeof(Light))]
public class LightFlicker : MonoBehaviour {
    #region Nested Classes
    [System.Serializable]
    public class ValuePair {
        #region Properties
        public float Minimum {
            get { return minimum; }
            set { minimum = value; }
        }

        public float Maximum {
            get { return maximum; }
            set { maximum = value; }
        }
        #endregion

        #region Fields
        [SerializeField]
        private float minimum;
        [SerializeField]
        private float maximum = 1;
        #endregion
    }
    #endregion

    #region Fields
    [SerializeField]
    private ValuePair intensity;
    [SerializeField]
    private ValuePair range;

    private float seed;

    private Light light;
    #endregion

    #region Properties
    /// <summary>
    /// Looks up the required Light on first use and reuses the cached reference afterwards.
    /// </summary>
    private Light Light {
        get {
            if(light == null) {
                light = GetComponent<Light>();
            }

            return light;
        }
    }
    #endregion

    public void Start() {
        seed = Random.Range(0.0f, 65535.0f);
    }

    public void Update() {
        float noise = Mathf.PerlinNoise(seed, Time.time);
        // Lerp maps the 0..1 noise into each band: noise 0.25 with intensity 0..1 gives 0.25, and
        // with range 2..6 gives 3.
        Light.intensity = Mathf.Lerp(intensity.Minimum, intensity.Maximum, noise);
        Light.range = Mathf.Lerp(range.Minimum, range.Maximum, noise);
    }
}
