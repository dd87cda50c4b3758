// Part of the engine stand-in (UnityEngine): RenderSettings — the scene's ambient light (kept and
// returned).
using UnityEngine.Rendering;

namespace UnityEngine
{
	/// <summary>
	/// The rendering settings of the scene: its ambient light. Ambient light in flat mode is
	/// the sky colour: <see cref="ambientLight"/> and <see cref="ambientSkyColor"/> are one value, as in the engine.
	/// </summary>
	public static class RenderSettings
	{
		private static AmbientMode ambient;
		private static Color sky;
		private static Color equator;
		private static Color ground;

		static RenderSettings()
		{
			Reset();
		}

		/// <summary>Back to the settings of a new scene.</summary>
		internal static void Reset()
		{
			ambient = AmbientMode.Skybox;
			sky = new Color(0.212f, 0.227f, 0.259f, 1f);
			equator = new Color(0.114f, 0.125f, 0.133f, 1f);
			ground = new Color(0.047f, 0.043f, 0.035f, 1f);
		}

		public static AmbientMode ambientMode
		{
			get { return ambient; }
			set { ambient = value; }
		}

		/// <summary>The flat ambient colour: the same value as <see cref="ambientSkyColor"/>.</summary>
		public static Color ambientLight
		{
			get { return sky; }
			set { sky = value; }
		}

		public static Color ambientSkyColor
		{
			get { return sky; }
			set { sky = value; }
		}

		public static Color ambientEquatorColor
		{
			get { return equator; }
			set { equator = value; }
		}

		public static Color ambientGroundColor
		{
			get { return ground; }
			set { ground = value; }
		}
	}
}
