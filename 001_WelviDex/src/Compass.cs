/*
 * Each frame, rotates the pointer about z by the negative of the tracked transform's yaw; a yaw of
 * 90 gives -90.
 */
using UnityEngine;

public class Compass : MonoBehaviour {
    [SerializeField]
    private RectTransform pointer;

    [SerializeField]
    private Transform trackingTransform;

    [SerializeField]
    private Vector3 north = Vector3.forward;

    private void Start() {
    }

    private void Update() {
        var angle = this.trackingTransform.rotation.eulerAngles.y * -1.0f;
        this.pointer.rotation = Quaternion.Euler(Vector3.forward * angle);
    }
}
