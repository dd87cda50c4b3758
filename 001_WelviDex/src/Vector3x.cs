using UnityEngine;

/// <summary>
/// Vector helpers.
/// </summary>
public static class Vector3x
{
    private const float LineTolerance = 0.001f;

    /// <summary>
    /// Moves towards the target by the share that a rate of <paramref name="dampening"/> per
    /// second gives over <paramref name="deltaTime"/>, the same whatever the frame rate.
    /// </summary>
    public static Vector3 Damp(Vector3 current, Vector3 target, float dampening, float deltaTime)
    {
        return Vector3.Lerp(current, target, 1f - Mathf.Exp(-dampening * deltaTime));
    }

    public static bool IsNan(Vector3 v)
    {
        return float.IsNaN(v.x) || float.IsNaN(v.y) || float.IsNaN(v.z);
    }

    /// <summary>
    /// Whether the point lies on the segment from <paramref name="lineStart"/> to
    /// <paramref name="lineEnd"/>, ends included.
    /// </summary>
    public static bool PointIsOnLine(Vector3 point, Vector3 lineStart, Vector3 lineEnd)
    {
        Vector3 line = lineEnd - lineStart;
        float lengthSquared = line.sqrMagnitude;
        if (lengthSquared < LineTolerance * LineTolerance)
        {
            return Vector3.Distance(point, lineStart) <= LineTolerance;
        }

        float t = Vector3.Dot(point - lineStart, line) / lengthSquared;
        if (t < -LineTolerance || t > 1f + LineTolerance)
        {
            return false;
        }

        return Vector3.Distance(point, lineStart + line * Mathf.Clamp01(t)) <= LineTolerance;
    }

    /// <summary>
    /// The angle from one vector to another in degrees, negative when it turns clockwise about
    /// <paramref name="axis"/>.
    /// </summary>
    public static float SignedAngle(Vector3 from, Vector3 to, Vector3 axis)
    {
        float angle = Vector3.Angle(from, to);
        return Vector3.Dot(axis, Vector3.Cross(from, to)) < 0f ? -angle : angle;
    }
}
