/*
 * Wanders this object inside a sphere of radius sphereSize around its starting position, moving at
 * speed units per second toward a random point and picking a new one on arrival.
 */
using UnityEngine;

public class FirePointLightEffect : MonoBehaviour {
    [SerializeField]
    private float speed = 1f;
    [SerializeField]
    private float sphereSize = 1f;
    private Vector3 currentTarget;
    private Vector3 startPos;

    private void Start() {
        startPos = transform.position;
        currentTarget = startPos + UnityEngine.Random.insideUnitSphere * sphereSize;
    }

    private void Update() {
        float change = speed * TimeManager.GlobalDeltaTime;
        transform.position = Vector3.MoveTowards(transform.position, currentTarget, change);
        // MoveTowards returns the target exactly once it is within one step, so this equality
        // holds on arrival.
        if(transform.position == currentTarget) {
            currentTarget = startPos + UnityEngine.Random.insideUnitSphere * sphereSize;
            change = 0f;
        }
    }
}
