/// <summary>
/// The style a formatting rule gives its text besides its colour.
/// </summary>
public enum TextFormatting
{
    None,
    Italic,
    Bold
}
