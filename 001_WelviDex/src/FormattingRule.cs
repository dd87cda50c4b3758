/*
 * Named colour and style rule that AsTag turns into a pair of Unity rich-text opening and closing
 * strings.
 */
using UnityEngine;

[System.Serializable]
public class FormattingRule
{
	[SerializeField]
	private string name;

	[SerializeField]
	private Color color;

	[SerializeField]
	private TextFormatting textFormat;


	public FormattingRule ()
	{
		name = string.Empty;
		color = Color.white;
		textFormat = TextFormatting.None;
	}

	public FormattingRule (FormattingRule original)
	{
		name = original.Name;
		color = original.Color;
		textFormat = original.TextFormat;
	}


	/// <summary>
	/// The style tag is nested inside the colour tag, and the closing string reverses that order.
	/// Bold red gives "&lt;color=#FF0000FF&gt;&lt;b&gt;" and "&lt;/b&gt;&lt;/color&gt;"; any other
	/// format produces colour only.
	/// </summary>
	public Tag AsTag ()
	{
		var opening = "<color=#" + ColorUtility.ToHtmlStringRGBA (color) + ">";
		var closing = "</color>";

		switch (TextFormat)
		{
			case TextFormatting.Italic:
				opening += "<i>";
				closing = "</i>" + closing;
				break;
			case TextFormatting.Bold:
				opening += "<b>";
				closing = "</b>" + closing;
				break;
		}

		return new Tag (opening, closing);
	}


	public string Name
	{
		get
		{
			return name;
		}
		set
		{
			name = value;
		}
	}

	public Color Color
	{
		get
		{
			return color;
		}
		set
		{
			color = value;
		}
	}

	public TextFormatting TextFormat
	{
		get
		{
			return textFormat;
		}
		set
		{
			textFormat = value;
		}
	}
}
