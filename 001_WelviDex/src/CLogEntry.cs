/// <summary>
/// One formatted console line, with its hash code, its length and a count that starts at zero.
/// </summary>
public class CLogEntry
{
	public readonly int identifier;
	public int count;
	public readonly string text;
	public readonly int length;


	public CLogEntry(string entryText)
	{
		count = 0;
		identifier = entryText.GetHashCode();
		text = entryText;
		length = text.Length;
	}
}
