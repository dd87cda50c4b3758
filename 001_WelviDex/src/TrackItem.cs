/*
 * On Start, registers this object's transform with the assigned compass, if one is set.
 */
using UnityEngine;

public class TrackItem : MonoBehaviour {
    [SerializeField]
    private StraightCompass compass;

    private void Start() {
        if (this.compass != null) {
            this.compass.Track(this.transform);
        }
    }
}
