/// <summary>
/// Immutable pair of opening and closing rich-text strings built by FormattingRule.AsTag and
/// inserted by DefaultFormatter.
/// </summary>
public struct Tag
{
	private readonly string opening;
	private readonly string closing;


	public Tag (string opening, string closing)
	{
		this.opening = opening;
		this.closing = closing;
	}


	public string Opening
	{
		get
		{
			return opening;
		}
	}

	public string Closing
	{
		get
		{
			return closing;
		}
	}
}
