// PLACEHOLDER (owner: render)
// Part of the engine stand-in (UnityEngine): a sprite, as far as the UI needs one (its size).
namespace UnityEngine
{
	/// <summary>
	/// A 2D image; the UI reads its rectangle for an image's preferred size.
	/// </summary>
	public sealed class Sprite : Object
	{
		public Rect rect { get; internal set; }
	}
}
