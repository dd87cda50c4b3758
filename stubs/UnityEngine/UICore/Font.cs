// Part of the engine stand-in (UnityEngine): a font asset, named, without glyphs.
namespace UnityEngine
{
	/// <summary>
	/// A font for text.
	/// </summary>
	public sealed class Font : Object
	{
		public Font()
		{
		}
	}
}
