/*
 * Abstract sensor base whose Sense results are lists of Vector3 positions.
 */
using UnityEngine;

public abstract class VectorSensor : Sensor<Vector3>
{
    protected VectorSensor()
    {
    }
}
