using System;
using JetBrains.Annotations;
using UnityEngine;

/// <summary>
/// A position that is either a live transform or a fixed point; the transform takes priority
/// whenever it is set.
/// </summary>
[Serializable]
public class DynamicPoint
{
    /// <summary>
    /// The GameObject containing the node data.
    /// </summary>
    [SerializeField, UsedImplicitly]
    private Transform transform = null;
    /// <summary>
    /// The node data with no relation to an object.
    /// </summary>
    [SerializeField]
    private Vector3 point = Vector3.zero;

    public DynamicPoint()
    {

    }

    public DynamicPoint(Transform transform)
    {
        this.transform = transform;
    }

    public DynamicPoint(Vector3 point)
    {
        this.point = point;
    }

    public Transform Transform { get { return transform; } }
    public Vector3 Point { get { return point; } }

    /// <summary>
    /// Gets the World position for the node.
    /// </summary>
    public Vector3 GetPoint()
    {
        if(Transform != null)
        {
            return Transform.position;
        }
        return Point;
    }
}
