// Part of the engine stand-in (UnityEngine): the style of a font.
namespace UnityEngine
{
	/// <summary>
	/// Plain, bold, italic or both.
	/// </summary>
	public enum FontStyle
	{
		Normal = 0,
		Bold = 1,
		Italic = 2,
		BoldAndItalic = 3
	}
}
