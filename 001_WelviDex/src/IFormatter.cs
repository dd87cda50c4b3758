/// <summary>
/// Turns raw text into the text to show (markup for its tags).
/// </summary>
public interface IFormatter
{
    /// <summary>
    /// While false, <see cref="Format"/> returns the text unchanged.
    /// </summary>
    bool Enabled { get; set; }

    string Format(string text);
}
