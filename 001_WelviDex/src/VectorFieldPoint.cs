/*
 * A mutable pair of grid position and velocity, shared by reference between the field and its
 * modifiers.
 */
using UnityEngine;

public class VectorFieldPoint {
    public VectorFieldPoint(Vector3 point, Vector3 velocity) {
        Point = point;
        Velocity = velocity;
    }
    public Vector3 Point { get; set; }
    public Vector3 Velocity { get; set; }
}
