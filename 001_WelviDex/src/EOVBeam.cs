/*
 * Each late update, faces this object along the visual sensor's Forward; idle if Start found no
 * VisualSensor.
 */
using UnityEngine;

public class EOVBeam : MonoBehaviour {
  [SerializeField]
  private Sensing sensing;

  private VisualSensor vs;

  void Start() {
    if (sensing != null) {
      vs = sensing.visualSensor as VisualSensor;
    }
  }

  void LateUpdate() {
    if (vs == null) {
      return;
    }

    transform.rotation = Quaternion.LookRotation(vs.Forward);
  }
}
