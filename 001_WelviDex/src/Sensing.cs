/*
 * Runs each assigned sensor's Sense every physics step when its AutoRun is set, and draws sensor
 * gizmos when selected.
 */
using UnityEngine;

[System.Serializable]
public class Sensing : MonoBehaviour {
  [SerializeField]
  public GameObjectSensor visualSensor;

  [SerializeField]
  public VectorSensor audioSensor;

  void FixedUpdate() {
    if (visualSensor != null && visualSensor.AutoRun) {
      visualSensor.Sense();
    }

    if (audioSensor != null && audioSensor.AutoRun) {
      audioSensor.Sense();
    }
  }

  void OnDrawGizmosSelected() {
    Color storedColor = Gizmos.color;

    if (visualSensor != null) {
      visualSensor.DrawGizmos();
    }
    if (audioSensor != null) {
      audioSensor.DrawGizmos();
    }

    // Restores the color so sensor drawing doesn't leak into later gizmos.
    Gizmos.color = storedColor;
  }
}
