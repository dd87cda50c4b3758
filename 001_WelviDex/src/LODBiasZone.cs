/*
 * Stores two serialized LOD bias values, 0.25 for entering and 0.75 for leaving, and has no
 * behaviour of its own.
 */
using UnityEngine;

public class LODBiasZone : MonoBehaviour {
    [SerializeField]
    private float onEnterLodBias = 0.25f;
    [SerializeField]
    private float onExitLodBias = 0.75f;
}
