/*
 * Generic base for sensors. It holds the shared settings that Init overrides fill in, a Sense hook
 * that returns an empty list unless overridden, and an empty DrawGizmos hook. The component hides
 * itself from the Inspector whenever it is enabled or validated.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class Sensor<T> : MonoBehaviour
{
    public GameObject GameObject;
    public string Name;
    public float Range;
    public Color Color;
    public LayerMask LayerMask;
    public bool AutoRun;
    public bool DrawInScene;

    protected Sensor()
    {
    }

    public abstract void Init(GameObject gameObject);

    public virtual List<T> Sense()
    {
        return new List<T>();
    }

    public virtual void DrawGizmos()
    {
    }

    public void OnEnable()
    {
        hideFlags = HideFlags.HideInInspector;
        
    }

    public void OnValidate()
    {
        hideFlags = HideFlags.HideInInspector;
    }
}
