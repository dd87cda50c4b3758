// Part of the engine stand-in (UnityEngine): RenderTexture — a render target (size kept; nothing is
// rendered into it) and the active target.

namespace UnityEngine
{
	/// <summary>
	/// A texture cameras and blits render into.
	/// </summary>
	public class RenderTexture : Texture
	{
		private static RenderTexture activeTarget;

		private RenderTexture()
		{
		}

		internal static void Reset()
		{
			activeTarget = null;
		}

		/// <summary>The target drawing by hand goes to (null: the screen).</summary>
		public static RenderTexture active
		{
			get { return activeTarget; }
			set { activeTarget = value; }
		}

		public override int width
		{
			get { return base.width; }
			set { SetSize(value, base.height); }
		}

		public override int height
		{
			get { return base.height; }
			set { SetSize(base.width, value); }
		}
	}
}
