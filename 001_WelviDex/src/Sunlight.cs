/*
 * Registers itself as GameEnvironment.CurrentSunlight on Awake and exposes its Light, fetched from
 * the required Light component when the serialized field is empty; the last Sunlight to wake wins.
 */
using UnityEngine;

[RequireComponent(typeof(Light))]
public class Sunlight : MonoBehaviour {
    #region Fields
    [SerializeField]
    private Light light;
    #endregion

    #region Properties
    public Light Light {
        get {
            if(light == null) {
                light = GetComponent<Light>();
            }
            return light;
        }
    }
    #endregion

    #region Methods
    private void Awake() {
        GameEnvironment.CurrentSunlight = this;
    }
    #endregion
}
