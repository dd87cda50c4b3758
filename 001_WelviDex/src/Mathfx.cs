using UnityEngine;

/// <summary>
/// Interpolation and angle helpers.
/// </summary>
public static class Mathfx
{
    /// <summary>
    /// Eases out: interpolates along a quarter sine, fast at the start and slow at the end.
    /// </summary>
    public static float Sinerp(float start, float end, float value)
    {
        return Mathf.Lerp(start, end, Mathf.Sin(value * Mathf.PI * 0.5f));
    }

    /// <summary>
    /// Clamps an angle given in degrees in any turn (such as an euler angle in 0..360) after
    /// bringing it into -180..180.
    /// </summary>
    public static float ClampAngle(float angle, float min, float max)
    {
        angle = Mathf.Repeat(angle + 180f, 360f) - 180f;
        return Mathf.Clamp(angle, min, max);
    }

    /// <summary>
    /// Clamps an angle already within a turn, taking off or adding one turn past ±360.
    /// </summary>
    public static float ClampAngleSimple(float angle, float min, float max)
    {
        if (angle < -360f)
        {
            angle += 360f;
        }

        if (angle > 360f)
        {
            angle -= 360f;
        }

        return Mathf.Clamp(angle, min, max);
    }
}
