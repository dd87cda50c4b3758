using UnityEngine;

/// <summary>
/// Writes a resolution as "WIDTHxHEIGHT" and reads it back.
/// </summary>
public static class ResolutionHelper
{
    public static string ToReadable(Resolution resolution)
    {
        return resolution.width + "x" + resolution.height;
    }

    /// <summary>
    /// The resolution a <see cref="ToReadable"/> text names; a zero resolution for text that names
    /// none.
    /// </summary>
    public static Resolution Parse(string text)
    {
        var resolution = new Resolution();
        if (string.IsNullOrEmpty(text))
        {
            return resolution;
        }

        string[] parts = text.Split('x');
        int width;
        int height;
        if (parts.Length == 2 && int.TryParse(parts[0].Trim(), out width) && int.TryParse(parts[1].Trim(), out height))
        {
            resolution.width = width;
            resolution.height = height;
        }

        return resolution;
    }
}
