// Part of the engine stand-in (UnityEngine): RenderSettings — the scene's fog, ambient light, skybox and
// sun (kept and returned).
using UnityEngine.Rendering;

namespace UnityEngine
{
	/// <summary>How fog thickens with distance.</summary>
	public enum FogMode
	{
		Linear = 1,
		Exponential = 2,
		ExponentialSquared = 3
	}

	/// <summary>
	/// The rendering settings of the scene: fog, ambient light, skybox, sun. Ambient light in flat mode is
	/// the sky colour: <see cref="ambientLight"/> and <see cref="ambientSkyColor"/> are one value, as in the engine.
	/// </summary>
	public static class RenderSettings
	{
		private static bool useFog;
		private static Color fogTint;
		private static float density;
		private static FogMode mode;
		private static float fogStart;
		private static float fogEnd;
		private static AmbientMode ambient;
		private static Color sky;
		private static Color equator;
		private static Color ground;
		private static float ambientLevel;
		private static float reflectionLevel;
		private static Material skyMaterial;
		private static Light sunLight;

		static RenderSettings()
		{
			Reset();
		}

		/// <summary>Back to the settings of a new scene.</summary>
		internal static void Reset()
		{
			useFog = false;
			fogTint = new Color(0.5f, 0.5f, 0.5f, 1f);
			density = 0.01f;
			mode = FogMode.ExponentialSquared;
			fogStart = 0f;
			fogEnd = 300f;
			ambient = AmbientMode.Skybox;
			sky = new Color(0.212f, 0.227f, 0.259f, 1f);
			equator = new Color(0.114f, 0.125f, 0.133f, 1f);
			ground = new Color(0.047f, 0.043f, 0.035f, 1f);
			ambientLevel = 1f;
			reflectionLevel = 1f;
			skyMaterial = null;
			sunLight = null;
		}

		public static bool fog
		{
			get { return useFog; }
			set { useFog = value; }
		}

		public static Color fogColor
		{
			get { return fogTint; }
			set { fogTint = value; }
		}

		public static float fogDensity
		{
			get { return density; }
			set { density = value; }
		}

		public static FogMode fogMode
		{
			get { return mode; }
			set { mode = value; }
		}

		public static float fogStartDistance
		{
			get { return fogStart; }
			set { fogStart = value; }
		}

		public static float fogEndDistance
		{
			get { return fogEnd; }
			set { fogEnd = value; }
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

		public static float ambientIntensity
		{
			get { return ambientLevel; }
			set { ambientLevel = value; }
		}

		public static float reflectionIntensity
		{
			get { return reflectionLevel; }
			set { reflectionLevel = value; }
		}

		public static Material skybox
		{
			get { return skyMaterial; }
			set { skyMaterial = value; }
		}

		public static Light sun
		{
			get { return sunLight; }
			set { sunLight = value; }
		}
	}
}
