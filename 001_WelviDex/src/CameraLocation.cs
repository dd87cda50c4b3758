/*
 * Serializable camera pose whose position and look direction are each read either in world space
 * or relative to a parent Transform. Position and Rotation resolve this space on every read, so a
 * relative location follows its parent as it moves. Draw renders the pose as a fixed-size gizmo
 * frustum.
 */
using System;
using WelviDex.Extensions;
using UnityEngine;

[Serializable]
public class CameraLocation
{
    public enum Space
    {
        World,
        Relative
    }

    [SerializeField] protected Transform parent;
    [SerializeField] protected Space positionalSpace;
    [SerializeField] protected Space rotationalSpace;
    [SerializeField] protected Vector3 position = Vector3.zero;
    [SerializeField] protected Vector3 orientation = Vector3.forward;
    [SerializeField] protected Color color = new Color(1, 1, 1, 1);

    public CameraLocation()
    { }

    /// <summary>
    /// World-space pose; forward becomes the look direction.
    /// </summary>
    public CameraLocation(Vector3 worldPos, Vector3 forward)
    {
        positionalSpace = Space.World;
        rotationalSpace = Space.World;
        position = worldPos;
        orientation = forward;
    }

    /// <summary>
    /// Both position and direction are interpreted relative to relativeTo.
    /// </summary>
    public CameraLocation(Vector3 relativePos, Transform relativeTo, Vector3 forward)
    {
        positionalSpace = Space.Relative;
        rotationalSpace = Space.Relative;
        parent = relativeTo;
        position = relativePos;
        orientation = forward;
    }

    public virtual Vector3 Position
    {
        get
        {
            switch (positionalSpace)
            {
                case Space.World:
                    return position;
                case Space.Relative:
                    // With no parent, the stored position is returned as if it were world space.
                    return parent == null ? position : parent.LocalToWorld(position);
                default:
                    return Vector3.zero;
            }
        }
    }
    public virtual Quaternion Rotation
    {
        get
        {
            // The switch uses rotationalSpace, independently of positionalSpace.
            switch (rotationalSpace)
            {
                case Space.World:
                    // Quaternion.LookRotation of orientation with the default up vector.
                    return Quaternion.LookRotation(orientation);
                case Space.Relative:
                    // A zero orientation skips the LookRotation call and falls through to
                    // identity; otherwise the parent's rotation is applied on top of the local
                    // look rotation, or the local rotation alone when there is no parent.
                    if (orientation != Vector3.zero)
                        return parent == null ? Quaternion.LookRotation(orientation) : parent.rotation * Quaternion.LookRotation(orientation);
                    break;
            }
            return Quaternion.identity;
        }
    }

    public Space PositionalSpace
    {
        get { return positionalSpace; }
        set { positionalSpace = value; }
    }

    public Space RotationalSpace
    {
        get { return rotationalSpace; }
        set { rotationalSpace = value; }
    }

    /// <summary>
    /// Gizmos calls take effect only inside a gizmo-drawing callback.
    /// </summary>
    public void Draw()
    {
        DrawCamera(Position, Rotation, color);
    }

    private void DrawCamera(Vector3 position, Quaternion rotation, Color c)
    {
        Gizmos.color = c;
        // Drawing happens in the pose's local frame: a 500-unit forward ray and a 60° frustum from
        // 0.3 to 500 at 16:9. The matrix is reset afterward so later gizmos are unaffected.
        Gizmos.matrix = Matrix4x4.TRS(position, rotation, Vector3.one);
        Gizmos.DrawRay(Vector3.zero, Vector3.forward * 500);
        Gizmos.DrawFrustum(Vector3.zero, 60.0f, 500, 0.3f, 16.0f / 9.0f);
        Gizmos.matrix = Matrix4x4.identity;

    }

}
