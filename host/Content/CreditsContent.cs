using UnityEngine;

namespace Host
{
	/// <summary>
	/// The credits text the credits scene rolls (plainest working form): "[[Department]]" lines,
	/// "[Role]" lines under them, and one name a line.
	/// </summary>
	public static class CreditsContent
	{
		public const string Text =
			"[[Development]]\n" +
			"[Design]\n" +
			"The designers\n" +
			"[Programming]\n" +
			"The programmers\n" +
			"The port's programmers\n" +
			"[[Audio]]\n" +
			"[Music]\n" +
			"The composer\n" +
			"[[Thanks]]\n" +
			"[Players]\n" +
			"You\n";

		public static TextAsset Asset()
		{
			TextAsset asset = new TextAsset(Text);
			asset.name = "Credits";
			return asset;
		}
	}
}
