using UnityEngine;

/// <summary>
/// Rotation helpers.
/// </summary>
public static class Quaternionx
{
    /// <summary>
    /// The rotation that, applied after <paramref name="b"/>, gives <paramref name="a"/>
    /// (so that b * Difference(a, b) == a).
    /// </summary>
    public static Quaternion Difference(Quaternion a, Quaternion b)
    {
        return Quaternion.Inverse(b) * a;
    }
}
