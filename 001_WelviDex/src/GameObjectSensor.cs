/*
 * Abstract sensor base whose Sense results are lists of GameObjects.
 */
using UnityEngine;

public abstract class GameObjectSensor : Sensor<GameObject>
{
    protected GameObjectSensor()
    {
    }
}
