// Part of the engine stand-in (UnityEngine): Gizmos — the editor's scene-view drawing (state kept, draws nothing).
namespace UnityEngine
{
	/// <summary>
	/// Editor drawing aids; outside the editor they draw nothing. The colour and matrix are kept.
	/// </summary>
	public static class Gizmos
	{
		private static Color drawColor = Color.white;
		private static Matrix4x4 drawMatrix = Matrix4x4.identity;

		public static Color color
		{
			get { return drawColor; }
			set { drawColor = value; }
		}

		public static Matrix4x4 matrix
		{
			get { return drawMatrix; }
			set { drawMatrix = value; }
		}

		internal static void Reset()
		{
			drawColor = Color.white;
			drawMatrix = Matrix4x4.identity;
		}

		public static void DrawLine(Vector3 from, Vector3 to)
		{
		}

		public static void DrawRay(Vector3 from, Vector3 direction)
		{
		}

		public static void DrawWireCube(Vector3 center, Vector3 size)
		{
		}

		public static void DrawWireSphere(Vector3 center, float radius)
		{
		}

		public static void DrawFrustum(Vector3 center, float fov, float maxRange, float minRange, float aspect)
		{
		}
	}
}
