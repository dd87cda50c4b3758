/*
 * Eases the fog falloff of a TextureMappedFogSetting from currentValue toward newValue while this
 * object is active, and writes currentValue back when it is disabled. Awake writes currentValue
 * first, so the blend always starts from a known value.
 */
using UnityEngine;

public class ChangeFog : MonoBehaviour {
    #region Fields
    [SerializeField]
    private TextureMappedFogSetting fogSettings;
    private float savedValue;
    [SerializeField]
    private float currentValue = 0.8f;
    [SerializeField]
    private float newValue = 0.2f;
    [SerializeField]
    private float changeSpeed = 1f;
    [SerializeField]
    private float changeDelay;
    private float timer;
    #endregion

    private void Awake() {
        if(fogSettings != null) {
            fogSettings.FogFallof = currentValue;
        }
    }

    private void OnDisable() {
        if(fogSettings != null) {
            fogSettings.FogFallof = currentValue;
        }
    }

    private void Update() {
        if(fogSettings == null) {
            return;
        }

        if(gameObject.activeInHierarchy) {
            timer += TimeManager.GlobalDeltaTime;
            // The blend factor is timer * changeSpeed - changeDelay, clamped to 0..1, so
            // changeDelay is measured in scaled time. Example: speed 1 and delay 0.5 hold
            // currentValue for 0.5 s and reach newValue at 1.5 s.
            fogSettings.FogFallof = Mathf.Lerp(currentValue, newValue, Mathf.Clamp01(timer * changeSpeed - changeDelay));
        } else if(fogSettings.FogFallof != currentValue) {
            fogSettings.FogFallof = currentValue;
        }
    }
}
