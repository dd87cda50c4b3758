/*
 * Serializable value holding three colors, read back through Primary, Secondary and Tertiary. The
 * trilight ambient fade uses them as the sky, equator and ground colors.
 */
using JetBrains.Annotations;
using UnityEngine;

[System.Serializable]
public struct TriColor
{
    [SerializeField]
    [UsedImplicitly]
    private Color primary;
    [SerializeField]
    [UsedImplicitly]
    private Color secondary;
    [SerializeField]
    [UsedImplicitly]
    private Color tertiary;

    public TriColor(Color p, Color s, Color t)
    {
        primary = p;
        secondary = s;
        tertiary = t;
    }

    public Color Primary
    {
        get { return primary; }
    }

    public Color Secondary
    {
        get { return secondary; }
    }

    public Color Tertiary
    {
        get { return tertiary; }
    }

    /// <summary>
    /// Lets a single Color stand wherever a TriColor is expected by copying it into all three
    /// slots.
    /// </summary>
    public static implicit operator TriColor(Color c)
    {
        return new TriColor(c, c, c);
    }
}
